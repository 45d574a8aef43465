// Stand-in for the Google Mobile Ads Android plugin's clients: an ad network with no network
// behind it. An ad requested in one frame is loaded from the next.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android {

	internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient {
		int requestedFrame = -1;

		public AndroidInterstitialClient (IAdListener listener) { }

		public void CreateInterstitialAd (string adUnitId) { }

		public void LoadAd (AdRequest request) {
			requestedFrame = Time.frameCount;
			Debug.Log("Admob interstitial requested");
		}

		public bool IsLoaded () { return requestedFrame >= 0 && Time.frameCount > requestedFrame; }

		public void ShowInterstitial () {
			if (IsLoaded()) {
				requestedFrame = -1;
				Debug.Log("Admob interstitial shown");
			}
		}

		public void DestroyInterstitial () { }
	}

	internal class AndroidBannerClient : IGoogleMobileAdsBannerClient {
		public AndroidBannerClient (IAdListener listener) { }

		public void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd (AdRequest request) { }
		public void ShowBannerView () { }
		public void HideBannerView () { }
		public void DestroyBannerView () { }
	}
}
