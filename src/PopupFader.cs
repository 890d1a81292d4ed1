/*
 * Fades a popup's backdrop plane, its listed objects, nested PopupFader components and child
 * renderers together. OnEnterPopup must run before either fade, because it fills the caches that
 * decide which children FadeIn and FadeOut reach.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PopupFader : MonoBehaviour 
{
	public PopupPlane planeBG = null;
	public GameObject[] fadeGameObjects;
	
	Renderer[] fadeRenderers = null;
	PopupFader[] popupFaders = null;
	public void OnEnterPopup(object param)
	{
		popupFaders = gameObject.GetComponentsInChildren<PopupFader>();
		// GetComponentsInChildren also returns this component, so a length of 1 means nothing is
		// nested, and renderers are cached only in that case.
		if(popupFaders.Length <= 1)
		{
			fadeRenderers	= gameObject.GetComponentsInChildren<Renderer>();
		}

		// On entry, only a popup that has nested faders fades itself in.
		if(popupFaders.Length > 1)
			FadeIn(0.3f);
	}
	
	public void OnLeavePopup()
	{
	}
	
	public void FadeOut(float time = 0.3f, TweenDelegate.TweenCallback onComplete = null)
	{
		if(null != planeBG)
			planeBG.FadeOut(time, onComplete);
		
		foreach(GameObject go in fadeGameObjects)
		{
			go.transform.FadeOut(time);
		}
		
		if(null != popupFaders && 0 < popupFaders.Length)
		{
			foreach(PopupFader fader in popupFaders)
			{
				// The array holds this component as well, and skipping it stops the fade from
				// calling itself without end.
				if(this == fader)
					continue;
								
				fader.FadeOut(time);
			}
		}
		
		if(null != fadeRenderers && 0 < fadeRenderers.Length)
		{
			foreach(Renderer renderer in fadeRenderers)
			{
				// Renderer materials get half the time, for example 0.15 with the default 0.3.
				renderer.material.FadeOut(time/2);
			}
		}
	}
	
	public void FadeIn(float time = 0.3f)
	{
		if(null != planeBG)
			planeBG.FadeIn(time);
		
		foreach(GameObject go in fadeGameObjects)
		{
			go.transform.FadeIn(time);
		}
		
		if(null != popupFaders && 0 < popupFaders.Length)
		{
			foreach(PopupFader fader in popupFaders)
			{
				if(this == fader)
					continue;
				
				fader.FadeIn(time);
			}
		}
		
		if(null != fadeRenderers && 0 < fadeRenderers.Length)
		{
			foreach(Renderer renderer in fadeRenderers)
			{
				renderer.material.FadeIn(time/2, time/2);
			}
		}
	}
}
