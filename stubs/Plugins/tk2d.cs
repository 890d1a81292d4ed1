// Stand-in for the tk2d (2D Toolkit) plug-in: sprites, text meshes and buttons keep their state;
// nothing is drawn. The plug-in can't be had here.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName;

	public void CopyTo(tk2dBaseSprite target)
	{
		target.color = color;
		target.spriteName = spriteName;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	public void Commit() { }
}

[RequireComponent(typeof(BoxCollider))]
public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";
	public AudioClip buttonDownSound;

	/// <summary>The sprite on the button's object.</summary>
	public string spriteName
	{
		get { return GetComponent<tk2dBaseSprite>().spriteName; }
		set { GetComponent<tk2dBaseSprite>().spriteName = value; }
	}

	/// <summary>The active, enabled button whose collider holds the ray's point.</summary>
	public static tk2dButton HitTest(Ray ray)
	{
		foreach (tk2dButton button in Object.FindObjectsOfType<tk2dButton>())
			if (button.enabled && button.GetComponent<BoxCollider>().Holds(ray.origin)) return button;
		return null;
	}

	/// <summary>For the host: a press, as tk2d handles it.</summary>
	public void Tap()
	{
		if (!enabled || !gameObject.live) return;
		if (null != buttonDownSound && null != audio) audio.PlayOneShot(buttonDownSound);
		if (null != targetObject && messageName != "") targetObject.SendMessage(messageName, gameObject);
	}
}
