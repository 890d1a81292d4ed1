using UnityEngine;

/// <summary>
/// Sits on a scene's root object: tells it when the scene is entered and left, so handlers such as
/// LoadingSceneHandler and SceneFader start and end with the scene.
/// </summary>
public class Scene : MonoBehaviour
{
	private static Scene	_current	= null;
	private static object	_param		= null;
	
	void Start()
	{
		_current = this;
		gameObject.SendMessage("OnEnterScene", _param, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Leaves the current scene and loads the named one, which is entered with param.
	/// </summary>
	public static void ChangeTo(string name, object param)
	{
		if( null != _current ) {
			_current.gameObject.SendMessage("OnWillLeaveScene", SendMessageOptions.DontRequireReceiver);
			_current.gameObject.SendMessage("OnLeaveScene", SendMessageOptions.DontRequireReceiver);
		}
		_param = param;
		Application.LoadLevel(name);
	}
}
