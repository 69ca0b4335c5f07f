// Stand-in for Unity Ads (an ad service): ready once initialized; a shown video finishes unless a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		/// <summary>Tests: how the next videos end.</summary>
		public static ShowResult result = ShowResult.Finished;
		static Advertisement() { Engine.onReset += () => { initialized = false; result = ShowResult.Finished; }; }
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }
		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool isReady() { return initialized; }
		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("[Ads] video shown in " + zoneId);
			options?.resultCallback?.Invoke(result);
		}
	}
}
