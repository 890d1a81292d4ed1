using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// UI strings by key, read once from Resources/Strings.
/// </summary>
public static class Locale
{
	private static Dictionary<string, string> strings;

	/// <summary>
	/// The string for key, or the key itself when there is none.
	/// </summary>
	public static string GetString(string key)
	{
		if (strings == null) {
			strings = Load();
		}

		string value;
		if (strings.TryGetValue(key, out value)) {
			return value;
		}
		return key;
	}

	// <Strings><String key="...">text</String>...</Strings>
	private static Dictionary<string, string> Load()
	{
		Dictionary<string, string> result = new Dictionary<string, string>();

		TextAsset asset = (TextAsset)Resources.Load("Strings");
		XmlDocument doc = new XmlDocument();
		// With no resolver, DTDs and external entities are not fetched.
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);

		foreach (XmlNode node in doc.DocumentElement.ChildNodes) {
			XmlElement element = node as XmlElement;
			if (element == null || !element.HasAttribute("key")) { continue; }

			result[element.GetAttribute("key")] = element.InnerText;
		}
		return result;
	}
}
