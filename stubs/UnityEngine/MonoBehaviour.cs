// Stand-in for Unity's MonoBehaviour (lifecycle, Invoke, coroutines): Unity can't be had here.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal void AwakeOnce()
		{
			if (awoken) return;
			awoken = true;
			EngineHost.CallByName(this, "Awake");
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add(new EngineHost.Pending { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() { EngineHost.invokes.RemoveAll(p => p.owner == this); }
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }

		// Runs to the first yield now; yield null or a number waits a frame, WaitForSeconds its time.
		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, new[] { value }), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			EngineHost.Routine r = new EngineHost.Routine { owner = this, body = routine, name = methodName };
			if (EngineHost.Resume(r)) EngineHost.routines.Add(r);
			return new Coroutine();
		}

		// As in Unity, stops only this behaviour's coroutines started by that method name.
		public void StopCoroutine(string methodName) { EngineHost.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

		public void StopAllCoroutines() { EngineHost.routines.RemoveAll(r => r.owner == this); }
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
