// Stand-in for the Chartboost ad service: a cached interstitial shows (display, then dismiss); none cached fails to load.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public static readonly CBLocation Default = new CBLocation("Default");
		public override string ToString() { return name; }
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost
	{
		static bool cached;
		public static event Action<CBLocation> didDisplayInterstitial, didDismissInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		static Chartboost() { Engine.onReset += () => cached = false; }

		public static bool hasInterstitial(CBLocation location) { return cached; }
		public static void cacheInterstitial(CBLocation location) { cached = true; }
		public static void showInterstitial(CBLocation location)
		{
			if (!cached) { didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound); return; }
			cached = false;
			Debug.Log("[Chartboost] interstitial shown at " + location);
			didDisplayInterstitial?.Invoke(location);
			// Here dismissal follows display at once; with the real Chartboost service it comes
			// only when the player closes the ad.
			didDismissInterstitial?.Invoke(location);
		}
	}
}
