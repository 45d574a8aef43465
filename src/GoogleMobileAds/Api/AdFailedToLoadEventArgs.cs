using System;

namespace GoogleMobileAds.Api
{
    /// The event arguments passed when an ad fails to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// The error message.
        public string Message { get; set; }
    }
}
