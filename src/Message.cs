using UnityEngine;

/// <summary>
/// A notification sent through NotificationCenter: who sent it, its name and optional data.
/// </summary>
public class Message
{
	public GameObject sender;
	public string name;
	public object data;

	public Message(GameObject sender, string name, object data)
	{
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
