/*
 * Tweens this object's material with HOTween between 70% opaque black and fully transparent black.
 */
using UnityEngine;
using Holoville.HOTween;

public class PopupPlane : MonoBehaviour 
{
	
	static Color colorFill = new Color(0f,0f,0f,0.7f);
	static Color colorTrans = new Color(0f,0f,0f,0f);
	
	public void FadeOut(float time, Holoville.HOTween.Core.TweenDelegate.TweenCallback onComplete = null)
	{
		// Completing any running tween and then setting the start color makes every fade begin
		// from a fixed color.
		HOTween.Complete(renderer.material);
		renderer.material.color = colorFill;
		HOTween.To(renderer.material, time, new TweenParms().Prop("color", colorTrans).OnComplete(onComplete) );
	}
	
	public void FadeIn(float time)
	{
		HOTween.Complete(renderer.material);
		renderer.material.color = colorTrans;
		HOTween.To(renderer.material, time, new TweenParms().Prop("color", colorFill) );	
	}

}
