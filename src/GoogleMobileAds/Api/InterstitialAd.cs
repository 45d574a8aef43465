/*
 * Wraps one interstitial ad around a platform client that the factory makes, with this object as
 * its listener. The constructor creates the ad for the unit id at once, so every later call
 * reaches a client that already has it; LoadAd, IsLoaded and Show pass straight through.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// An interstitial ad; the platform client does the work. No script listens to the ad's events.
    public class InterstitialAd : IAdListener
    {
        private IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        public void Show()
        {
            client.ShowInterstitial();
        }

        void IAdListener.FireAdLoaded() { }
        void IAdListener.FireAdFailedToLoad(string message) { }
        void IAdListener.FireAdOpened() { }
        void IAdListener.FireAdClosing() { }
        void IAdListener.FireAdClosed() { }
        void IAdListener.FireAdLeftApplication() { }
    }
}
