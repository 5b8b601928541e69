// Stand-in for the Chartboost interstitial SDK: an interstitial is cached at once, "shown" as a log line, and closed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost {

		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;

		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		static Chartboost() {
			Host.Resetting += () => {
				didCacheInterstitial = null;
				didFailToLoadInterstitial = null;
				didDisplayInterstitial = null;
				didCloseInterstitial = null;
				cached.Clear();
			};
		}

		public static void cacheInterstitial(CBLocation location) {
			// Caching succeeds at once, inside this call; Chartboost downloads the ad first and
			// raises didCacheInterstitial later, or didFailToLoadInterstitial.
			cached.Add(location);
			didCacheInterstitial?.Invoke(location);
		}

		public static bool hasInterstitial(CBLocation location) {
			return cached.Contains(location);
		}

		public static void showInterstitial(CBLocation location) {
			if (!cached.Remove(location)) {
				didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Debug.Log("Chartboost.showInterstitial() - " + location + ": nothing to show, closed");
			didDisplayInterstitial?.Invoke(location);
			didCloseInterstitial?.Invoke(location);
		}
	}
}
