using System.Collections.Generic;

/// <summary>
/// Every city's records, saved to records.xml.
/// </summary>
public class RecordInfo
{
	public List<Records> list = new List<Records>();

	/// <summary>
	/// The records of the city with that name, or null.
	/// </summary>
	public Records GetCityInfo(string cityName)
	{
		for (int i = 0; i < list.Count; ++i) {
			if (list[i].name == cityName) {
				return list[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Matches the records to the stage data: one Records per city in the stage data's order and
	/// one Record per stage. Saved records are kept, new cities start locked, new stages start
	/// cleared by Init, and the first city is always open.
	/// </summary>
	public void Normalize(StageContainer stages)
	{
		List<Records> result = new List<Records>();

		for (int i = 0; i < stages.ListInfo.Count; ++i) {
			StageInfo info = stages.ListInfo[i];

			Records city = GetCityInfo(info.name);
			if (city == null) {
				city = new Records();
				city.name = info.name;
				city.locked = true;
			}

			List<Record> records = new List<Record>();
			for (int j = 0; j < info.listStage.Count; ++j) {
				int number = info.listStage[j].number;

				Record record = city.GetRecordInfoByTagNum(number);
				if (record == null) {
					record = new Record();
					record.number = number;
					record.Init();
				}
				records.Add(record);
			}

			city.records = records.ToArray();
			result.Add(city);
		}

		if (result.Count > 0) {
			result[0].locked = false;
		}

		list = result;
	}
}
