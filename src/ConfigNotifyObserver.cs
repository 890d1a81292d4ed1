/*
 * Keeps this object's audio muted whenever the app config turns sound effects off, rechecked on
 * each OnMsgChangeConfig notification.
 */
using UnityEngine;

public class ConfigNotifyObserver : MonoBehaviour
{
	void Awake()
	{
		NotificationCenter.AddObserver(this.gameObject, "OnMsgChangeConfig");
	}
	
	void Start()
	{
		if( null != audio ) {
		}
	}
	
	void OnMsgChangeConfig(Message msg)
	{
		if( null != audio ) {
			audio.mute = !Singleton<AppDocument>.Instance.config.sfx;
		}
	}
}
