// Stand-in for the iTween plug-in: moves and scales reach their end value after delay + time (linear),
// then send "oncomplete" with its params. The plug-in can't be had here.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlike iTween, whose tweens are MonoBehaviours added to the target, these are plain objects in a
/// static list that EngineHost's frame event steps and its reset clears.
/// </summary>
public class iTween
{
	GameObject target;
	bool scale, local;
	Vector3 from, to;
	float start, time;
	string oncomplete;
	GameObject oncompletetarget;
	object oncompleteparams;

	static List<iTween> running = new List<iTween>();

	static iTween()
	{
		EngineHost.frame += Tick;
		EngineHost.reset += running.Clear;
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// With an odd count the last argument is dropped here; iTween's Hash logs an error and
		// returns null instead.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void Stop(GameObject target, bool includechildren)
	{
		running.RemoveAll(t => t.target == target || (includechildren && IsUnder(t.target, target)));
	}

	static bool IsUnder(GameObject go, GameObject root)
	{
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			if (t.gameObject == root) return true;
		return false;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, true, true); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, false, true); }

	// A "From" tween sets the given value now and runs back to where the object was.
	static void Launch(GameObject target, Hashtable args, bool scale, bool reverse)
	{
		iTween t = new iTween();
		t.target = target;
		t.scale = scale;
		t.local = args["islocal"] is bool && (bool)args["islocal"];
		Vector3 given = (Vector3)args[scale ? "scale" : "position"];
		t.from = reverse ? given : t.Current;
		t.to = reverse ? t.Current : given;
		t.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		t.start = Time.time + (args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f);
		t.oncomplete = args["oncomplete"] as string;
		t.oncompletetarget = (args["oncompletetarget"] as GameObject) ?? target;
		t.oncompleteparams = args["oncompleteparams"];
		if (reverse) t.Current = t.from;
		running.Add(t);
	}

	Vector3 Current
	{
		get { return scale ? target.transform.localScale : local ? target.transform.localPosition : target.transform.position; }
		set
		{
			if (scale) target.transform.localScale = value;
			else if (local) target.transform.localPosition = value;
			else target.transform.position = value;
		}
	}

	static void Tick()
	{
		foreach (iTween t in running.ToArray())
		{
			if (!running.Contains(t)) continue;
			if (t.target == null) { running.Remove(t); continue; }
			if (Time.time < t.start) continue;
			float k = t.time <= 0 ? 1f : (Time.time - t.start) / t.time;
			t.Current = k >= 1f ? t.to : Vector3.Lerp(t.from, t.to, k);
			if (k < 1f) continue;
			running.Remove(t);
			if (t.oncomplete != null && t.oncompletetarget != null)
				t.oncompletetarget.SendMessage(t.oncomplete, t.oncompleteparams, SendMessageOptions.DontRequireReceiver);
		}
	}
}
