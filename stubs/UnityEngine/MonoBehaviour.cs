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
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			EngineHost.Routine r = new EngineHost.Routine { owner = this, body = routine };
			if (EngineHost.Resume(r)) EngineHost.routines.Add(r);
			return new Coroutine();
		}

		// Stops this behaviour's coroutines made by the iterator method of that name.
		public void StopCoroutine(string methodName)
		{
			EngineHost.routines.RemoveAll(r => r.owner == this && r.body.GetType().Name.StartsWith("<" + methodName + ">"));
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
