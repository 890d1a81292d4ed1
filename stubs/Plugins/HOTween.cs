// Stand-in for the HOTween plug-in: a tween sets a named field or property (Color, float, Vector3)
// from its value at the start to the end value over its time (linear), then calls OnComplete.
// The plug-in can't be had here.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	using Holoville.HOTween.Core;

	public class TweenParms
	{
		internal Dictionary<string, object> props = new Dictionary<string, object>();
		internal TweenDelegate.TweenCallback onComplete;
		internal float delay;

		public TweenParms Prop(string propName, object endVal) { props[propName] = endVal; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
		public TweenParms Delay(float delay) { this.delay = delay; return this; }
	}

	public static class HOTween
	{
		class Tweener
		{
			internal object target;
			internal TweenParms parms;
			internal Dictionary<string, object> from;
			internal float start, duration;
		}

		static List<Tweener> running = new List<Tweener>();

		static HOTween()
		{
			EngineHost.frame += Tick;
			EngineHost.reset += running.Clear;
		}

		public static void To(object target, float duration, TweenParms parms)
		{
			running.Add(new Tweener { target = target, parms = parms, duration = duration, start = Time.time + parms.delay });
		}

		/// <summary>Brings every tween of the target to its end and calls its completion.</summary>
		public static void Complete(object target)
		{
			foreach (Tweener t in running.ToArray())
				if (t.target == target) Finish(t);
		}

		static void Tick()
		{
			foreach (Tweener t in running.ToArray())
			{
				if (!running.Contains(t) || Time.time < t.start) continue;
				if (Time.time >= t.start + t.duration) { Finish(t); continue; }
				Apply(t, (Time.time - t.start) / t.duration);
			}
		}

		static void Finish(Tweener t)
		{
			running.Remove(t);
			Apply(t, 1f);
			if (t.parms.onComplete != null) t.parms.onComplete();
		}

		static void Apply(Tweener t, float k)
		{
			if (t.from == null)
			{
				t.from = new Dictionary<string, object>();
				foreach (string name in t.parms.props.Keys) t.from[name] = Get(t.target, name);
			}
			foreach (KeyValuePair<string, object> p in t.parms.props)
			{
				object a = t.from[p.Key], b = p.Value, value = b;
				// Only Color, Vector3 and float end values are interpolated in this stub; any
				// other type, such as int or Quaternion, is set straight to its end value on the
				// first frame the tween runs, whereas HOTween interpolates those types too.
				if (k < 1f && b is Color) value = Color.Lerp((Color)a, (Color)b, k);
				else if (k < 1f && b is Vector3) value = Vector3.Lerp((Vector3)a, (Vector3)b, k);
				else if (k < 1f && b is float) value = (float)a + ((float)b - (float)a) * k;
				Set(t.target, p.Key, value);
			}
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static object Get(object target, string name)
		{
			PropertyInfo p = target.GetType().GetProperty(name, Members);
			return p != null ? p.GetValue(target) : target.GetType().GetField(name, Members).GetValue(target);
		}

		static void Set(object target, string name, object value)
		{
			PropertyInfo p = target.GetType().GetProperty(name, Members);
			if (p != null) p.SetValue(target, value); else target.GetType().GetField(name, Members).SetValue(target, value);
		}
	}
}
