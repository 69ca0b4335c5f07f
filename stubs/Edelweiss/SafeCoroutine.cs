// Stand-in for Edelweiss.Coroutine: coroutines that can be paused where they stand, resumed and stopped.
using System.Collections;
using UnityEngine;

namespace Edelweiss.Coroutine
{
	public class SafeCoroutine
	{
		bool paused, stopped, finished;
		public bool IsPaused { get { return paused && !finished; } }
		public bool IsRunning { get { return !paused && !finished; } }
		public void Pause() { paused = true; }
		public void Resume() { paused = false; }
		public void Stop() { stopped = true; }

		internal IEnumerator Run(IEnumerator routine)
		{
			while (!stopped)
			{
				if (paused) { yield return null; continue; }
				if (!routine.MoveNext()) break;
				yield return routine.Current;
			}
			finished = true;
		}
	}

	public static class SafeCoroutineExtensions
	{
		public static SafeCoroutine StartSafeCoroutine(this MonoBehaviour owner, IEnumerator routine)
		{
			var co = new SafeCoroutine();
			owner.StartCoroutine(co.Run(routine));
			return co;
		}
	}
}
