/*
 * Tests the ad wrappers HeyzapHandler and BannerAdHandler against the HeyzapAds, HZBannerAd and
 * AdmobAd classes. They cover HeyzapHandler's callbacks, its fetch-before-show rule, back-key
 * handling, game pausing and banner placement, and BannerAdHandler's forwarding to the AdmobAd
 * singleton. The constructor points HeyzapAds at the heyzap network. It then replaces each
 * Action<string> field of a new handler with one that logs the field's name and the network, so
 * each test compares the events list with the expected order of callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

public class AdTests : SceneTest
{
    private readonly List<string> events = new List<string>();
    private readonly HeyzapHandler ads;

    /// <summary>
    /// Every callback of the handler is logged with the network it names.
    /// </summary>
    public AdTests()
    {
        HeyzapAds.Network = "heyzap";
        ads = new GameObject("Ads").AddComponent<HeyzapHandler>();
        foreach (var field in typeof(HeyzapHandler).GetFields().Where(f => f.FieldType == typeof(Action<string>)))
        {
            // Under C# 5 and later each foreach iteration gets its own field variable, so every
            // lambda logs the name of the field it was set on, such as "OnAdClicked heyzap".
            field.SetValue(ads, (Action<string>)(network => events.Add(field.Name + " " + network)));
        }
    }

    [Fact]
    public void HeyzapHandlerStartsOnceAndPassesTheNetworkCallbacksOn()
    {
        // A second handler compares equal to null, so only the first one stays live and Instance
        // keeps pointing at it.
        Assert.True(new GameObject("Ads").AddComponent<HeyzapHandler>() == null);
        Assert.Same(ads, HeyzapHandler.Instance);
        // Init alone logs OnAdInitialized, the first expected event.
        ads.Init();
        foreach (string callback in new[] { "click", "dismiss", "fetch_failed", "incentivized_result_complete", "incentivized_result_incomplete", "audio_starting", "audio_finished", "hide" })
        {
            HeyzapAds.NetworkListener("heyzap", callback);
        }
        // A hide named for ChartBoost while the network is heyzap adds no event: the expected list
        // ends with the single OnAdHide from the loop.
        HeyzapAds.NetworkListener(HeyzapHandler.ChartBoost, "hide");
        Assert.Equal(new[] { "OnAdInitialized heyzap", "OnAdClicked heyzap", "OnAdDismissed heyzap", "OnAdFetchFailed heyzap", "OnRewardedAdComplete heyzap", "OnRewardedAdInComplete heyzap", "OnAudioStarted heyzap", "OnAudioFinished heyzap", "OnAdHide heyzap" }, events);
    }

    [Fact]
    public void HeyzapHandlerShowsOnlyFetchedVideosAndTheBackKeyClosesThem()
    {
        ads.Init();
        // Neither video has been fetched yet, so these two calls log nothing.
        ads.ShowVideoAd();
        ads.ShowRewardedVideoAd();
        ads.PreloadVideoAd();
        Assert.True(ads.IsVideoAvailable());
        ads.ShowVideoAd();
        // The released Escape key is seen on the next frame, which hides the shown video and logs
        // OnAdHide.
        Host.ReleaseKey(KeyCode.Escape);
        Host.Frame();
        ads.PreloadRewardedVideoAd();
        ads.ShowRewardedVideoAd();
        // The first call closes the shown rewarded video and reports true; with nothing shown, the
        // second reports false.
        Assert.True(ads.HandleBackButton());
        Assert.False(ads.HandleBackButton());
        string[] shown = { "OnAdAvailable heyzap", "OnAdShow heyzap", "OnAdHide heyzap" };
        Assert.Equal(new[] { "OnAdInitialized heyzap" }.Concat(shown).Concat(shown), events);
    }

    [Fact]
    public void HeyzapHandlerPausesTheGameWhileAnInterstitialShows()
    {
        HeyzapAds.Network = HeyzapHandler.ChartBoost;
        ads.IsHandlingPauseApplication = true;
        ads.Init();
        ads.PreloadInterstitialAd();
        Assert.True(ads.IsInterstitialAvailable());
        ads.ShowIniterstitialAd();
        // Showing the interstitial with pause handling on sets timeScale to 0. The test then sets
        // it back to 1, so the focus event below must pause the game again.
        Assert.Equal(0, Time.timeScale);
        Time.timeScale = 1;
        Host.Frame();
        Host.Focus(true);
        Assert.Equal(0, Time.timeScale);
        ads.HandleBackButton();
        // Closing the ad with the back button restores timeScale to 1, and later focus events
        // leave it there.
        Assert.Equal(1, Time.timeScale);
        Host.Focus(true);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HeyzapHandlerShowsBannersAtTopOrBottomWithTheirTag()
    {
        ads.Init();
        ads.ShowBannerAd(HeyzapHandler.BannerPosition.Top, "menu");
        // BannerPosition reaches the banner as a lower-case string, and a tag left out reaches it
        // as null.
        Assert.Equal(new[] { "top", "menu" }, new[] { HZBannerAd.Shown.Position, HZBannerAd.Shown.Tag });
        ads.ShowBannerAd(HeyzapHandler.BannerPosition.Bottom);
        Assert.Equal(new[] { "bottom", null }, new[] { HZBannerAd.Shown.Position, HZBannerAd.Shown.Tag });
    }

    [Fact]
    public void BannerAdHandlerForwardsEveryValueUnchanged()
    {
        AdmobAd admob = AdmobAd.Instance();
        Dictionary<string, string> extras = new Dictionary<string, string>();
        BannerAdHandler.LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, 10, 20, true, extras, AdmobAd.TagForChildrenDirectedTreatment.Yes);
        // Passing true leaves the banner loaded but not shown; the later load with false shows it.
        Assert.True(BannerAdHandler.IsAdEnabled() && !admob.Shown);
        // The values 10 and 20 land in Top and Left in that order, and Assert.Same checks that the
        // banner holds the very same extras dictionary.
        Assert.Equal((AdmobAd.BannerAdType.SmartBanner, 10, 20, AdmobAd.TagForChildrenDirectedTreatment.Yes), (admob.Type, admob.Top, admob.Left, admob.TagForChildren));
        Assert.Same(extras, admob.Extras);

        BannerAdHandler.RepositionBannerAd(AdmobAd.AdLayout.BottomLeft, 30, 40);
        Assert.Equal((AdmobAd.AdLayout.BottomLeft, 30, 40), (admob.Layout, admob.Top, admob.Left));

        BannerAdHandler.LoadBannerAd(new Vector2(320, 50), AdmobAd.AdLayout.Top, new Vector2(1, 2), false, null, AdmobAd.TagForChildrenDirectedTreatment.No);
        Assert.Equal((new Vector2(320, 50), AdmobAd.AdLayout.Top, new Vector2(1, 2), true), (admob.Size, admob.Layout, admob.Offset, admob.Shown));
        BannerAdHandler.HideBannerAd();
        Assert.False(admob.Shown);
        BannerAdHandler.RefreshBannerAd();
        BannerAdHandler.DestroyBannerAd();
        // One refresh is counted, and destroying the banner makes IsAdEnabled false.
        Assert.Equal((1, false), (admob.Refreshes, BannerAdHandler.IsAdEnabled()));
    }
}
