namespace GoogleMobileAds.Api
{
    /// The size of a banner ad.
    public class AdSize
    {
    }
}
