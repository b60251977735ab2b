// Stand-in for the InMobi Android plug-in: there is no ad network. Init and requests print a line,
// a load completes on a later frame, and showing prints that the ad was shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class InMobiAndroid
{
    public static void init(string appId, Dictionary<string, string> parameters)
    {
        Console.WriteLine("[ads] InMobi init " + appId);
    }
    public static void loadInterstitial(string appId)
    {
        Console.WriteLine("[ads] InMobi interstitial request " + appId);
        Engine.Later(InMobiAndroidManager.Loaded);
    }
    public static void showInterstitial() { Console.WriteLine("[ads] InMobi interstitial shown"); }
}

public static class InMobiAndroidManager
{
    public static event Action onInterstitialLoadedEvent;
    internal static void Loaded() { if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent(); }
}
