// The host's part of the Unity stand-in: what Unity's own player loop does. It steps frames (clock,
// Start, Update, Invokes, coroutines, tweens), sets the pointer and keys, sends application
// pause/focus, and clears all state between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Pending { internal MonoBehaviour owner; internal string method; internal float at, rate; }
		internal class Routine { internal MonoBehaviour owner; internal IEnumerator body; internal string name; internal float wakeAt; internal int wakeFrame; }

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Routine> routines = new List<Routine>();
		// Plug-in stand-ins (tweens) run their step here each frame, and clear themselves on Reset.
		internal static event Action frame;
		internal static event Action reset;

		public const float frameTime = 1f / 60f;
		public static int frameCount;
		/// <summary>Errors logged so far: a handler's exception or a message without receiver.</summary>
		public static List<string> errors = new List<string>();
		public static bool quitRequested;

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; ++i) StepFrame();
		}

		public static void Run(float seconds)
		{
			Step((int)Math.Ceiling(seconds / frameTime - 0.001f));
		}

		static void StepFrame()
		{
			++frameCount;
			Time.time += frameTime;
			Time.deltaTime = frameTime;
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (b.started || b.destroyed) continue;
				b.started = true;
				CallByName(b, "Start");
			}
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.started && !b.destroyed && b.gameObject.live) CallByName(b, "Update");
			foreach (Pending p in invokes.ToArray())
			{
				if (p.owner == null) { invokes.Remove(p); continue; }
				if (p.at > Time.time + 0.0001f) continue;
				if (p.rate < 0) invokes.Remove(p); else p.at += p.rate;
				CallByName(p.owner, p.method);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner == null || !routines.Contains(r)) { routines.Remove(r); continue; }
				if (frameCount < r.wakeFrame || Time.time + 0.0001f < r.wakeAt) continue;
				if (!Resume(r)) routines.Remove(r);
			}
			if (frame != null) frame();
			Input.EndFrame();
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			return new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>()).FindAll(b => b.enabled);
		}

		internal static bool Resume(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { LogException(e); return false; }
			if (!more) return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeFrame = frameCount + 1;
			r.wakeAt = wait == null ? 0f : Time.time + wait.seconds;
			return true;
		}

		internal static void CallByName(MonoBehaviour target, string methodName)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) { Call(target, m, null); return; }
			}
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		static void LogException(Exception e) { Debug.LogError(e.ToString()); }

		/// <summary>Screen point of a world point through Camera.main (orthographic).</summary>
		public static Vector3 ScreenPoint(Vector3 world)
		{
			Camera cam = Camera.main;
			Vector3 c = cam.transform.position;
			return new Vector3((world.x - c.x) / (cam.orthographicSize * cam.aspect) * Screen.width / 2f + Screen.width / 2f,
				(world.y - c.y) / cam.orthographicSize * Screen.height / 2f + Screen.height / 2f, 0f);
		}

		public static void Press(Vector3 screen) { Input.mousePosition = screen; Input.button = Input.buttonDown = true; Step(); }
		public static void Drag(Vector3 screen) { Input.mousePosition = screen; Step(); }
		public static void Release() { Input.button = false; Input.buttonUp = true; Step(); }
		public static void Tap(Vector3 screen) { Press(screen); Release(); }
		public static void Key(KeyCode key) { Input.keyDown = key; Step(); }

		public static void Pause(bool pause) { Broadcast("OnApplicationPause", pause); }
		public static void Focus(bool focus) { Broadcast("OnApplicationFocus", focus); }

		static void Broadcast(string methodName, object value)
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.isAsset) go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Clears every object, timer, input and plug-in state, for a fresh scene.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) go.DestroyTree();
			scene.Clear();
			invokes.Clear();
			routines.Clear();
			errors.Clear();
			frameCount = 0;
			Time.time = Time.deltaTime = 0f;
			Input.Clear();
			Screen.width = 960;
			Screen.height = 640;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			quitRequested = false;
			Application.loadedLevelName = null;
			Application.platform = RuntimePlatform.Android;
			if (reset != null) reset();
		}

		/// <summary>A prefab: an asset object that never runs, for Instantiate to clone.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		internal static void LoadLevel(string levelName)
		{
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null && !go.kept && !go.isAsset) go.DestroyTree();
			Application.loadedLevelName = levelName;
		}
	}
}
