using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Loads and saves the records (records.xml) and AppDocument's config (config.xml) under
/// Application.persistentDataPath.
/// </summary>
public class RecordContainer
{
	public RecordInfo Info;

	public RecordContainer()
	{
		string folder = Application.persistentDataPath;

		Info = Read(Path.Combine(folder, "records.xml"), typeof(RecordInfo)) as RecordInfo;
		if (Info == null) {
			Info = new RecordInfo();
		}

		// Without a saved file the default config stays.
		Config config = Read(Path.Combine(folder, "config.xml"), typeof(Config)) as Config;
		if (config != null) {
			Singleton<AppDocument>.Instance.config = config;
		}
	}

	public void Save()
	{
		string folder = Application.persistentDataPath;
		Directory.CreateDirectory(folder);

		Write(Path.Combine(folder, "records.xml"), Info);
		Write(Path.Combine(folder, "config.xml"), Singleton<AppDocument>.Instance.config);
	}

	/// <summary>
	/// Null when the file is missing, so the caller keeps its default.
	/// </summary>
	private static object Read(string path, Type type)
	{
		if (!File.Exists(path)) { return null; }

		var serializer = new XmlSerializer(type);
		using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			return serializer.Deserialize(stream);
		}
	}

	private static void Write(string path, object data)
	{
		var serializer = new XmlSerializer(data.GetType());
		// FileMode.Create replaces any existing file.
		using (var stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, data);
		}
	}
}
