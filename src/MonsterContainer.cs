/*
 * Reads and writes a list of Monster objects as XML with XmlSerializer. The root element is
 * MonsterCollection, and each entry is a Monster element inside Monsters. Save and Load are plain
 * file round trips at a given path. WriteToXml edits gamexmldata.xml in streaming assets only if
 * that file already exists. It replaces everything under the root with a single rotation element
 * holding x, y and z children and does not write the Monsters list.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("MonsterCollection")]
public class MonsterContainer
{
	[XmlArray("Monsters")]
	[XmlArrayItem("Monster")]
	public List<Monster> Monsters;
	
	public void Save(string path)
	{
		var serializer = new XmlSerializer(typeof (MonsterContainer));
		// FileMode.Create truncates an existing file, so each Save replaces the whole file.
		using (var stream = new FileStream (path, FileMode.Create))
		{
			serializer.Serialize (stream, this);
		}
	}

	public static MonsterContainer Load(string path)
	{
		var serializer = new XmlSerializer (typeof (MonsterContainer));
		// FileMode.Open throws if the file is missing; Load has no fallback.
		using (var stream = new FileStream (path, FileMode.Open))
		{
			return serializer.Deserialize (stream) as MonsterContainer;
		}
	}

	public void WriteToXml()
	{
		string xmlPath = Application.streamingAssetsPath + "/gamexmldata.xml";
		XmlDocument doc = new XmlDocument ();
		// With no resolver, loading does not fetch external DTDs or entities.
		doc.XmlResolver = null;
		
		string objRotX =""; 
		string objRotY =""; 
		string objRotZ ="";
		
		//check file avalibility to rewirte
		if (File.Exists (xmlPath)) {
			doc.Load(xmlPath);
			
			XmlElement root = doc.DocumentElement;
			// RemoveAll drops the root's children and attributes but keeps the root element and
			// its name.
			root.RemoveAll();
			
			XmlElement transform = doc.CreateElement("rotation");
			XmlElement rotationX = doc.CreateElement("x");
			
			rotationX.InnerText = objRotX;
			XmlElement rotationY = doc.CreateElement("y");
			rotationY.InnerText = objRotY;
			XmlElement rotationZ = doc.CreateElement("z");
			rotationZ.InnerText = objRotZ;
			
			transform.AppendChild(rotationX);
			transform.AppendChild(rotationY);
			transform.AppendChild(rotationZ);
			root.AppendChild(transform);
			
			//save doc to local
			doc.Save(xmlPath);
		}
	}
	
}
