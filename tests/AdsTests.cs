using System.Linq;
using FyberPlugin;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static ShopScene;

/// <summary>Job 15: ads (the Ads component: interstitial, banner, rewarded) and HandCollide's Fyber requests;
/// none is shown once "Ads" is 0 (no-ads bought).</summary>
public class AdsTests : GameTest
{
    /// <summary>
    /// Counts exact matches of a log line, so each time an ad is shown or hidden it adds one.
    /// </summary>
    static int Shown(string line) => Host.Log.Count(l => l == line);

    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void Job15_ALevelRequestsFyberAdsAndShowsTheBannerAndPromoOnlyWithAdsOn(int ads)
    {
        // These lists are static and are not cleared here, so the assertions below expect this
        // baseline plus one.
        int banners = BannerRequester.Requested.Count, videos = RewardedVideoRequester.Requested.Count;
        LevelScene.AfterMenu(server, "123456789");
        PlayerPrefs.SetInt("Ads", ads);
        var l = LevelScene.Play("Baby1");
        l.StartPlaying();
        Host.RunFor(1);
        Assert.Equal(banners + 1, BannerRequester.Requested.Count);
        Assert.Equal(AdMobNetworkBannerSizes.BANNER, BannerRequester.Requested.Last().networkSize);
        Assert.Equal(1, Shown("Banneri piiloon"));   // shown on the intro page, hidden once playing
        Assert.Equal(ads, Shown("Banneri esiin"));

        LevelScene.Touch(l.Bottle);
        Assert.Equal(videos + 1, RewardedVideoRequester.Requested.Count);
        Assert.False(RewardedVideoRequester.Requested.Last().notifyUserOnCompletion);
        // With ads at 1 the banner-shown line goes from 1 to 2 after the bottle touch. With ads at
        // 0 both counts stay 0.
        Assert.Equal(2 * ads, Shown("Banneri esiin"));
        Assert.True(Host.RunUntil(() => l.EndLength.text != "", 1200));
        Host.RunFor(2);
        Assert.Equal(2, Shown("Banneri piiloon"));
        var adsOfLevel = l.Ads.GetComponent<Ads>();
        Assert.NotNull(adsOfLevel.rewardedAd);
        l.Points.NextSceneGo();
        Assert.Equal(ads == 1, GameObject.Find("HinttiBanneri") != null);
        Assert.True(Host.RunUntil(() => LevelScene.Current != l, 1200));
        // The rewarded ad is cleared only when ads are on. With ads off it stays set, because no
        // video plays.
        Assert.Equal(ads == 1, adsOfLevel.rewardedAd == null);   // the end-of-level video was watched
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheMenuShowsAnInterstitialOnPauseUnlessNoAdsWasBought(bool noAds)
    {
        var menu = Menu(server);
        if (noAds)
        {
            menu.menu.OpenShop();
            Host.RunUntil(() => Shop != null);
            Host.Step(2);
            StandInStoreController.CompletePurchase("noads");
        }
        Host.Pause(true);
        Host.Step();
        Assert.Equal(noAds ? 0 : 1, Shown("Interstitial katsottu"));
        Assert.Equal(noAds ? 0 : 1, PlayerPrefs.GetInt("Ads"));
    }
}
