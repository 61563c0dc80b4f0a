// Stands in for the mobile ad SDK, with no network: an ad is loaded as soon as it is requested,
// and showing one prints a line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        // An interstitial shows once, as in the SDK; the next one is a new load.
        public void Show()
        {
            loaded = false;
            Console.WriteLine("[ad stand-in] interstitial shown");
        }

        public void Destroy() => loaded = false;
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show() => Console.WriteLine("[ad stand-in] banner shown");
        public void Destroy()
        {
        }
    }
}
