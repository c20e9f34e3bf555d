// Stand-in for the ad network's plug-in (namespace GoogleMobileAds.Api), which can't be had here:
// no ad is fetched; it prints what a player would see, a banner shown or hidden, an interstitial shown.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Console.WriteLine("[ads] initialized for " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        bool _loaded;
        bool _visible;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
        }

        public void Show()
        {
            if (_loaded && !_visible)
            {
                Console.WriteLine("[ads] banner shown");
            }
            _visible = _loaded;
        }

        public void Hide()
        {
            if (_visible)
            {
                Console.WriteLine("[ads] banner hidden");
            }
            _visible = false;
        }
    }

    public class InterstitialAd
    {
        bool _loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// This marks the ad loaded at once and sends no request; the plug-in's LoadAd fetches in
        /// the background, and IsLoaded stays false until that load succeeds.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            _loaded = true;
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (_loaded)
            {
                Console.WriteLine("[ads] interstitial shown");
            }
            _loaded = false;
        }
    }
}
