// Stand-in for the Chartboost SDK: an ad network with no network behind it. An interstitial
// cached in one frame is ready from the next; requests and shows are logged.
using System;
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");
		string name;

		CBLocation (string name) { this.name = name; }

		public override string ToString () { return name; }
	}

	public static class Chartboost {
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
	}

	public static class CBExternal {
		static int cachedFrame = -1;

		public static void cacheInterstitial (CBLocation location) {
			cachedFrame = Time.frameCount;
			Debug.Log("Chartboost interstitial requested at " + location);
		}

		public static bool hasInterstitial (CBLocation location) { return cachedFrame >= 0 && Time.frameCount > cachedFrame; }

		public static void showInterstitial (CBLocation location) {
			if (hasInterstitial(location)) {
				cachedFrame = -1;
				Debug.Log("Chartboost interstitial shown at " + location);
			}
		}
	}
}
