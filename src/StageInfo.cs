using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// One city: its name, its 1-based number and its stages, read from Resources/Stages/&lt;name&gt;.
/// </summary>
public class StageInfo
{
	public string name;
	public int number;

	[XmlIgnore]
	public List<Stage> listStage = new List<Stage>();

	/// <summary>
	/// (Re)reads the city's stages, replacing the old list.
	/// </summary>
	public void Load()
	{
		TextAsset asset = (TextAsset)Resources.Load("Stages/" + name);
		var serializer = new XmlSerializer(typeof(List<Stage>));
		using (var reader = new StringReader(asset.text))
		{
			listStage = (List<Stage>)serializer.Deserialize(reader);
		}

		for (int i = 0; i < listStage.Count; ++i) {
			listStage[i].name = name;
		}
	}
}
