using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One stage of a city: its number within the city and the hint moves that solve it.
/// </summary>
public class Stage
{
	/// <summary>
	/// 1-based within its city.
	/// </summary>
	public int number;

	/// <summary>
	/// Its city's name, set by StageInfo.Load.
	/// </summary>
	[XmlIgnore]
	public string name;

	public List<Point> listHint = new List<Point>();
}
