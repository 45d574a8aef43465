using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// An interstitial ad; the platform client does the work and reports back through the listener.
    public class InterstitialAd : IAdListener
    {
        private IGoogleMobileAdsInterstitialClient client;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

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

        void IAdListener.FireAdLoaded()
        {
            Fire(AdLoaded);
        }

        void IAdListener.FireAdFailedToLoad(string message)
        {
            if (AdFailedToLoad != null)
            {
                AdFailedToLoad(this, new AdFailedToLoadEventArgs() { Message = message });
            }
        }

        void IAdListener.FireAdOpened()
        {
            Fire(AdOpened);
        }

        void IAdListener.FireAdClosing()
        {
            Fire(AdClosing);
        }

        void IAdListener.FireAdClosed()
        {
            Fire(AdClosed);
        }

        void IAdListener.FireAdLeftApplication()
        {
            Fire(AdLeftApplication);
        }

        private void Fire(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
