// Stand-in for the Google Mobile Ads plugin (not its code): the Api types that the client
// interfaces in src/GoogleMobileAds/Common name.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
        public ICustomNativeTemplateClient nativeAd { get; set; }
    }
}
