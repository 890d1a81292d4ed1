/// <summary>
/// One city's records: its lock and one Record per stage.
/// </summary>
public class Records
{
	public string name;
	public bool locked = true;
	public Record[] records = new Record[0];

	public bool IsLocked()
	{
		return locked;
	}

	/// <summary>
	/// Stars won over all the city's stages.
	/// </summary>
	public int AchievementCount()
	{
		int count = 0;
		for (int i = 0; i < records.Length; ++i) {
			count += records[i].state;
		}
		return count;
	}

	/// <summary>
	/// The Record of the stage with that number, or null.
	/// </summary>
	public Record GetRecordInfoByTagNum(int stageNumber)
	{
		for (int i = 0; i < records.Length; ++i) {
			if (records[i].number == stageNumber) {
				return records[i];
			}
		}
		return null;
	}
}
