// Stand-in for Unity Ads (an ad service): ready once initialized; a shown video always finishes.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		static Advertisement() { Engine.onReset += () => initialized = false; }
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }
		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool isReady() { return initialized; }
		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("[Ads] video shown in " + zoneId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
