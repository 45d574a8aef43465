/*
 * Builds the banner and interstitial ad clients. Both methods always return the Android
 * implementation, whatever the platform, and create a new client for each call with the given
 * listener.
 */
namespace GoogleMobileAds
{
    using GoogleMobileAds.Android;
    using GoogleMobileAds.Common;

    // GoogleMobileAdsClientFactory returns platform-specific ad clients.
    internal class GoogleMobileAdsClientFactory
    {
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
        {
            return new AndroidBannerClient(listener);
        }

        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(
            IAdListener listener)
        {
            return new AndroidInterstitialClient(listener);
        }
    }
}
