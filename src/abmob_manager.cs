/*
 * Wraps the mobile ads SDK as one shared instance that holds a banner and an interstitial. Init
 * runs once: it creates the banner hidden and loads the first interstitial. ShowInter and
 * ShowBunner then show them unless ads were removed, and each shown interstitial starts loading
 * the next one.
 */
using UnityEngine;
using System;


using GoogleMobileAds.Api;

public class abmob_manager
{
    public static abmob_manager Instance = new abmob_manager();

    BannerView _bannerView;
    GoogleMobileAds.Api.InterstitialAd _InterstitialAd;

    bool is_init_once = false;
    public void Init()
    {
        // Later calls return at once, so the ad objects are created only the first time.
        if (is_init_once) return;
        is_init_once = true;
        try
        {
            MobileAds.Initialize(generated_coreReskinData.GoogleAdsAppId);
        }
        catch (Exception) { }
        InitBunner();
        InitInter();
    }

    public void InitInter()
    {
        string adUnitIdInter = generated_coreReskinData.GoogleAdUnitInterAndroid;

        _InterstitialAd = new InterstitialAd(adUnitIdInter);
        LoadNewAd();

    }

    void LoadNewAd()
    {
        AdRequest request = new AdRequest.Builder()
        .AddTestDevice("YOUR_TEST_DEVICE_ID")
        .Build();
        _InterstitialAd.LoadAd(request);

    }

    public void InitBunner()
    {

        string adUnitBanner = generated_coreReskinData.GoogleAdUnitBannerAndroid;
        _bannerView = new BannerView(adUnitBanner, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder()
        .AddTestDevice("YOUR_TEST_DEVICE_ID")
        .Build();
        _bannerView.LoadAd(request);
        // The banner is hidden straight after loading, so it stays off screen until ShowBunner.
        _bannerView.Hide();
    }

    public bool ShowInter()
    {
        if (user_data.Instance.isRemovedAds())
        {
            return false;
        }
        System.TimeSpan since_last_inter = TimeSpan.FromTicks(DateTime.Now.Ticks - current_session.Instance.GetLastInterShow());
        // The stored value is read as ticks. For example, a show 30 seconds ago gives 30, which is
        // refused, so interstitials are at least 50 seconds apart.
        if (since_last_inter.TotalSeconds < 50)
        {
            return false;
        }

        if (_InterstitialAd.IsLoaded())
        {
            current_session.Instance.SetInterShown();
            _InterstitialAd.Show();
            LoadNewAd();
            return true;

        }
        return false;
    }

    public void ShowBunner()
    {
        if (user_data.Instance.isRemovedAds())
        {
            return;
        }
        // Null until Init has run.
        if (_bannerView == null)
        {
            return;
        }
        _bannerView.Show();
    }
    public void HideBunner()
    {
        if (_bannerView == null)
        {
            return;
        }
        _bannerView.Hide();
    }
}
