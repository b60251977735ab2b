/*
 * Shows AdMob banners and interstitials through the GoogleMobileAds API, and InMobi interstitials
 * through InMobiAndroid calls; the public bNoAds flag can suppress every show request. initAd has
 * to run first, so that InMobi is initialized and its loaded event is wired to
 * onLoadedInterstitial. After that, showInMobiAd only asks for a load, and the ad is shown from
 * the event. Each AdMob request builds a fresh ad object and destroys the one held in the static
 * field. An interstitial is shown from its AdLoaded handler, not at request time.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public static class AdShow
{
	/// <summary>
	/// When true, each public show method returns at once, and onLoadedInterstitial also declines
	/// to show an InMobi ad that finishes loading.
	/// </summary>
	public static bool bNoAds = false;
    /// <summary>
    /// At most one interstitial and one banner are held at a time; RequestInterstitial and
    /// RequestBanner destroy the held instance before replacing it.
    /// </summary>
    private static InterstitialAd interstitial;
    private static BannerView   bannerView;

    /// <summary>
    /// The same ID is passed both to InMobiAndroid.init and to loadInterstitial.
    /// </summary>
    private static string inMobiAdID = "YOUR_INMOBI_APP_ID";
    private static  string adMobAdBannerID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private static  string adMobAdID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    #region public Method

                public static void initAd()
                {
                    InitAdMob();
                    InitInMobi();
                }

                private static void InitAdMob()
                {
                            

                }
                private static void RequestBanner()
                {
                    // Create a 320x50 banner at the top of the screen, in place of the last one.
                    if (bannerView != null) bannerView.Destroy();
                    bannerView = new BannerView(adMobAdBannerID, AdSize.Banner, AdPosition.Top);
                    // Create an empty ad request.
                    AdRequest request = new AdRequest.Builder().Build();
                    // Load the banner with the request.
                    bannerView.LoadAd(request);
                }
                private static void RequestInterstitial()
                {
                    // Create an interstitial, in place of the last one.
                    if (interstitial != null) interstitial.Destroy();
                    interstitial = new InterstitialAd(adMobAdID);

                    // Create an empty ad request.
                     AdRequest request = new AdRequest.Builder().Build();

                    // Load the interstitial with the request.
                    interstitial.LoadAd(request);
                    // The handler is attached to each new instance, so the interstitial appears
                    // whenever loading completes, not when showAdMobAd returns.
                    interstitial.AdLoaded += HandleAdLoaded;

                }

                static void HandleAdLoaded(object sender, System.EventArgs e)
                {
                    // The handler reads the static field, not sender, so it checks IsLoaded on
                    // whatever instance the field holds at that moment.
                    if (interstitial.IsLoaded())
                    {
                        interstitial.Show();
                    }
                }

                public static void pingFen()
                {
                    // Opens the game's store page through Application.OpenURL; unlike the show
                    // methods, this is not gated by bNoAds.
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
                }
                public static void showAdMobAd()
                {
                    if (bNoAds) return;
                    RequestInterstitial();
                }

                public static void showAdMobBanner()
                {
                    if (bNoAds) return;
                    RequestBanner();
                }

                                

                /// <summary>
                /// 初始化inmobi
                /// </summary>
                private static void InitInMobi()
                {
                    // The targeting values passed to InMobi at init are fixed and not read from
                    // any player data.
                    System.Collections.Generic.Dictionary<string, string> myDictionary = new System.Collections.Generic.Dictionary<string, string>();
                    myDictionary.Add("age", "20");
                    myDictionary.Add("gender", "GENDER_MALE");

                    InMobiAndroid.init(inMobiAdID, myDictionary);

                    InMobiAndroidManager.onInterstitialLoadedEvent += onLoadedInterstitial;

                }
                /// <summary>
                /// 显示inmobi广告
                /// </summary>
                public static void showInMobiAd()
                {
                    if (bNoAds) return;
                    InMobiAndroid.loadInterstitial(inMobiAdID);
                }
                /// <summary>
                /// inmobi加载完成
                /// </summary>
                public static void onLoadedInterstitial()
                {
                    // The flag is checked again here, so an ad that was already loading when
                    // bNoAds was set is not shown.
                    if (bNoAds) return;
                    InMobiAndroid.showInterstitial();
                }

    #endregion
}
