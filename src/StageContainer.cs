using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Every city in play order, read from Resources/Stages/Cities, each with its stages loaded.
/// </summary>
public class StageContainer
{
	public List<StageInfo> ListInfo = new List<StageInfo>();

	public StageInfo this[int cityIndex] {
		get { return ListInfo[cityIndex]; }
	}

	public StageContainer()
	{
		TextAsset asset = (TextAsset)Resources.Load("Stages/Cities");
		var serializer = new XmlSerializer(typeof(List<StageInfo>));
		using (var reader = new StringReader(asset.text))
		{
			ListInfo = (List<StageInfo>)serializer.Deserialize(reader);
		}

		for (int i = 0; i < ListInfo.Count; ++i) {
			ListInfo[i].Load();
		}
	}
}
