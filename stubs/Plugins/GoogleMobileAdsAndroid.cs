// Stand-in for the Google Mobile Ads Android plugin's clients: an ad network with no network
// behind it. An ad requested in one frame is loaded from the next; each step is reported to the
// IAdListener that the client was given.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android {

	internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient {
		IAdListener listener;
		int requestedFrame = -1;
		bool loaded;

		public AndroidInterstitialClient (IAdListener listener) { this.listener = listener; }

		public void CreateInterstitialAd (string adUnitId) { }

		public void LoadAd (AdRequest request) {
			requestedFrame = Time.frameCount;
			loaded = false;
			Debug.Log("Admob interstitial requested");
		}

		public bool IsLoaded () {
			if (!loaded && requestedFrame >= 0 && Time.frameCount > requestedFrame) {
				loaded = true;
				listener.FireAdLoaded();
			}
			return loaded;
		}

		public void ShowInterstitial () {
			if (IsLoaded()) {
				listener.FireAdOpened();
				Debug.Log("Admob interstitial shown");
				loaded = false;
				requestedFrame = -1;
				listener.FireAdClosed();
			}
		}

		public void DestroyInterstitial () { }
	}

	internal class AndroidBannerClient : IGoogleMobileAdsBannerClient {
		IAdListener listener;

		public AndroidBannerClient (IAdListener listener) { this.listener = listener; }

		public void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd (AdRequest request) { listener.FireAdLoaded(); }
		public void ShowBannerView () { }
		public void HideBannerView () { }
		public void DestroyBannerView () { }
	}
}
