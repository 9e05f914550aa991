/*
 * Checks that MyUnityAds enables its free button after a frame, and that a rewarded ad credits
 * 10,000 coins and raises OnCloseInAppPanel once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MyUnityAdsTests : MenuTest
{
    [Fact]
    public void FinishedRewardedAdAddsCoinsAndClosesTheInAppPanel()
    {
        LoadMenu();
        MyUnityAds ads = new GameObject("Ads").AddComponent<MyUnityAds>();
        ads.freeButton = new GameObject("Free Button").AddComponent<Button>();
        ads.freeButton.interactable = false;
        int closed = 0;
        Action close = () => closed++;
        EventManager.OnCloseInAppPanel += close;
        try
        {
            Frames(1);
            Assert.True(ads.freeButton.interactable);
            ads.ShowRewardedAd();
        }
        finally
        {
            // The handler on this static event is removed even if the test fails.
            EventManager.OnCloseInAppPanel -= close;
        }
        Assert.Equal(10000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, closed);
    }
}
