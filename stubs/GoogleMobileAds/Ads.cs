// Stand-in for the Google Mobile Ads SDK: there is no ad network. A request prints a line, the load
// completes on a later frame, and Show prints that the ad was shown. Destroy prints, and a destroyed
// ad neither shows nor loads.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        string id;
        bool destroyed;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ads] banner request " + id);
            Engine.Later(() => { if (!destroyed) Console.WriteLine("[ads] banner shown " + id); });
        }
        public void Destroy() { destroyed = true; Console.WriteLine("[ads] banner destroyed " + id); }
    }

    public class InterstitialAd
    {
        string id;
        bool loaded, destroyed;
        public event EventHandler<EventArgs> AdLoaded;
        public InterstitialAd(string adUnitId) { id = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ads] interstitial request " + id);
            Engine.Later(() => { if (destroyed) return; loaded = true; if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); });
        }
        public bool IsLoaded() { return loaded; }
        public void Destroy() { destroyed = true; loaded = false; Console.WriteLine("[ads] interstitial destroyed " + id); }
        public void Show() { Console.WriteLine("[ads] interstitial shown " + id); }
    }
}
