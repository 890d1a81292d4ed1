using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Fades through HOTween: a material's alpha to 0 or from 0 to 1, or every renderer under a
/// transform.
/// </summary>
public static class FadeExtensions
{
	public static void FadeOut(this Transform transform, float time)
	{
		foreach( Renderer renderer in transform.GetComponentsInChildren<Renderer>() ) {
			renderer.material.FadeOut(time);
		}
	}
	
	public static void FadeIn(this Transform transform, float time)
	{
		foreach( Renderer renderer in transform.GetComponentsInChildren<Renderer>() ) {
			renderer.material.FadeIn(time, 0f);
		}
	}
	
	public static void FadeOut(this Material material, float time)
	{
		// A running fade is finished first, so the older one does not overwrite this one.
		HOTween.Complete(material);
		Color color = material.color;
		color.a = 0f;
		HOTween.To(material, time, new TweenParms().Prop("color", color));
	}
	
	public static void FadeIn(this Material material, float time, float delay)
	{
		HOTween.Complete(material);
		Color color = material.color;
		color.a = 0f;
		material.color = color;
		color.a = 1f;
		HOTween.To(material, time, new TweenParms().Prop("color", color).Delay(delay));
	}
}
