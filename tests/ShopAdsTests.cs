/*
 * Drives the coin shop, purchases, ads and Play Games hooks through the test host. Purchase signs
 * order data with a fresh RSA key and hands it to the store plugin, with the store's public key
 * set to that key or to another one. Each purchase test clears the key in finally so the next test
 * doesn't inherit it. ToResults plays a run to the results screen, Progress reads an achievement's
 * percent, and Local fetches texts so expected messages follow the current language.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using com.ixmezo.billing;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopAdsTests
{
    [Fact]
    public void CoinPackClickIsAnsweredUnpaidWithCancelPopupAndCloseHidesShop()
    {
        Play.Start();
        Play.Click("shopBtn");
        // With no purchase completed, a coin pack click ends on the cancel message and coins stay
        // at the starting 100.
        Play.Click("coinItem_0");
        Assert.Equal(Local("PURCHASE_CANCEL"), Play.Text("messageLabel"));
        Assert.Equal(100, GameData.instance.coin);
        // The answer replaced the buttonless "purchasing" popup, so Escape may close it.
        Play.Key("Escape");
        Assert.False(PopupManager.instance.CheckEnableMessage());
        Play.Click("closeBtn");
        Assert.False(Play.Find<UI_CoinShopPanel>().gameObject.activeSelf);
    }

    [Theory]
    [InlineData("ff_coin_1000", 500)]
    [InlineData("ff_coin_6000", 3000)]
    [InlineData("ff_coin_14000", 7000)]
    public void SignedPaidPurchaseGrantsPackSavesAndConsumesOrder(string product, int coins)
    {
        Play.Start();
        using RSA key = RSA.Create(2048);
        try
        {
            // The data is signed and checked with the same key, so it passes and the pack is
            // granted.
            string order = Purchase(key, key, product);
            Assert.Equal(100 + coins, GameData.instance.coin);
            Assert.Equal(string.Format(Local("PURCHASE_COMPLETE"), coins), Play.Text("messageLabel"));
            // Reloading from the save gives the same total, showing the grant was stored.
            GameData.instance.loadGameData();
            Assert.Equal(100 + coins, GameData.instance.coin);

            // After a restore request and a frame, nothing is found for the order, so it was
            // consumed.
            IxmezoPaymentGate.instance.reqMissingItems();
            Play.Frame();
            Assert.Null(IxmezoPaymentGate.instance.getPaymentInfoByOrderId(order));
        }
        finally
        {
            PP_PlayStore.instance.googlePublicKey = string.Empty;
        }
    }

    [Fact]
    public void WrongSignatureGrantsNothingAndRestoreListsTheUnconsumedOrder()
    {
        Play.Start();
        using RSA key = RSA.Create(2048);
        using RSA other = RSA.Create(2048);
        try
        {
            // Signed with one key but checked against another, the purchase grants no coins.
            string order = Purchase(key, other, "ff_coin_14000");
            Assert.Equal(100, GameData.instance.coin);

            IxmezoPaymentGate gate = IxmezoPaymentGate.instance;
            // The rejected order stays unconsumed: the restore lists it, and it can be found by
            // order id and by product id.
            gate.reqMissingItems();
            Play.Frame();
            Assert.Equal(100, GameData.instance.coin);
            PaymentInfo byOrder = gate.getPaymentInfoByOrderId(order);
            Assert.Equal("ff_coin_14000", byOrder.productId);
            Assert.Contains(byOrder, gate.getMissingPurchase());
            Assert.Same(byOrder, gate.getPaymentInfoByProductId("ff_coin_14000"));
        }
        finally
        {
            PP_PlayStore.instance.googlePublicKey = string.Empty;
        }
    }

    [Fact]
    public void BonusButtonNeedsAReadyAdAndAWatchedAdGivesTwentyCoins()
    {
        Play.Start();
        // With no ad ready, the bonus button stays hidden on the results screen.
        Advertisement.isReady = false;
        Play.Click("startBtn");
        ToResults();
        Assert.False(Play.Find<UISimpleBtn>("bonusCoinBtn").gameObject.activeSelf);
        Advertisement.isReady = true;

        // Skipped and Failed results each give the failure message and no coins; each round
        // restarts and plays to results again.
        foreach (ShowResult failed in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.nextResult = failed;
            Play.Click("restartBtn");
            ToResults();
            int before = GameData.instance.coin;
            Play.Click("bonusCoinBtn");
            Assert.Equal(Local("FAIL_COMPLETE_AD"), Play.Text("messageLabel"));
            Assert.Equal(before, GameData.instance.coin);
        }

        Advertisement.nextResult = ShowResult.Finished;
        Play.Click("restartBtn");
        ToResults();
        int coins = GameData.instance.coin;
        Play.Click("bonusCoinBtn");
        // A finished ad gives 20 coins and counts one view. The three values equal 100 × 1 / 10,
        // 100 / 30 and 100 / 50 percent.
        Assert.Equal(string.Format(Local("SUCCESS_COMPLETE_AD"), 20), Play.Text("messageLabel"));
        Assert.Equal(1, GameData.instance.userData.showAd_Count);
        Assert.Equal(10.0, Progress("ACHIEVEMENT_ID_SHOW_AD_1"), 3);
        Assert.Equal(100.0 / 30, Progress("ACHIEVEMENT_ID_SHOW_AD_2"), 3);
        Assert.Equal(2.0, Progress("ACHIEVEMENT_ID_SHOW_AD_3"), 3);
        GameData.instance.loadGameData();
        Assert.Equal(coins + 20, GameData.instance.coin);
    }

    [Fact]
    public void EleventhRestartPlaysAnAdAndRestartsWhenItFinishes()
    {
        Play.Start();
        Play.Click("startBtn");
        // run counts results screens. Restart clicks 1 to 10 play no ad and the 11th plays one; in
        // every case the game restarts with coins unchanged.
        for (int run = 1; run <= 11; run++)
        {
            ToResults();
            if (run == 11)
            {
                // A watched bonus ad first, whose handler must not take the restart ad's result.
                Play.Click("bonusCoinBtn");
                Play.Click("okBtn");
            }
            int coins = GameData.instance.coin;
            Assert.Equal(run == 11, Play.Command("click", "restartBtn").Contains("Unity Ads: playing"));
            Assert.Equal(coins, GameData.instance.coin);
            Assert.True(Play.Find<UI_GamePanel>().gameObject.activeSelf);
            Assert.False(Play.Find<UI_GameOverPanel>().gameObject.activeSelf);
        }
    }

    [Fact]
    public void BannerShowsInPlayAndHidesOnTitleAndCharacterSelect()
    {
        Play.Start();
        Assert.False(BannerView.current.isShowing);
        Play.Click("startBtn");
        Assert.True(BannerView.current.isShowing);
        ToResults();
        Play.Click("charSelectBtn");
        Assert.False(BannerView.current.isShowing);
    }

    [Fact]
    public void InterstitialShowsOnceInFiveMinutesUnlessUnchecked()
    {
        Play.Start();
        int opened = 0;
        // The interstitial sits in a private field, so reflection reaches it to count AdOpened.
        FieldInfo field = typeof(AdManager).GetField("interstitialAd", BindingFlags.NonPublic | BindingFlags.Instance);
        ((InterstitialAd)field.GetValue(AdManager.instance)).AdOpened += (sender, args) => opened++;
        AdManager.instance.ShowInterAd();
        // A second call right after the first shows nothing, while ShowInterAd(false) skips that
        // time check.
        AdManager.instance.ShowInterAd();
        Assert.Equal(1, opened);
        AdManager.instance.ShowInterAd(false);
        Assert.Equal(2, opened);
        // Without AdMob no interstitial is made, and a call shows nothing.
        AdManager noAdmob = new GameObject("noAdmob").AddComponent<AdManager>();
        noAdmob.usingAdmob = false;
        noAdmob.Init();
        // The call must return without showing anything or throwing.
        noAdmob.ShowInterAd(false);
    }

    [Fact]
    public void PlayGamesSignsInAndKeepsScoreAndAchievementsShownByButtons()
    {
        Play.Start();
        Assert.True(Social.localUser.authenticated);
        Play.Click("startBtn");
        ToResults();
        // The tutorial's 10 points go to the leaderboard.
        Assert.Equal(10, PlayGamesPlatform.Instance.Scores["LEADERBOARD_ID_PLACEHOLDER"]);
        int coins = GameManager.instance.addCoin;
        // Score 10 against 100, 1000 and 10000 gives 10, 1 and 0.1 percent, and the run's coins
        // against 10, 30 and 50 give the other three.
        double[] expected = { 10, 1, 0.1, coins * 10.0, coins * 100.0 / 30, coins * 2.0 };
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(expected[i], Progress("ACHIEVEMENT_ID_PLACEHOLDER_" + (i + 1)), 3);
        }
        Assert.Contains("LEADERBOARD_ID_PLACEHOLDER: 10", Play.Command("click", "rankBtn"));
        Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER_1: 10%", Play.Command("click", "achievementBtn"));

        GameData.instance.addCoin(500);
        Play.Click("charSelectBtn");
        Play.Click("nextBtn");
        Play.Click("buyBtn");
        // One purchase gives 100 / 2, 100 / 5 and 100 / 11 percent.
        Assert.Equal(50.0, Progress("ACHIEVEMENT_ID_CHARACTER_1"), 3);
        Assert.Equal(20.0, Progress("ACHIEVEMENT_ID_CHARACTER_5"), 3);
        Assert.Equal(100.0 / 11, Progress("ACHIEVEMENT_ID_CHARACTER_11"), 3);
        Play.Key("Escape");
        Assert.Contains("LEADERBOARD_ID_PLACEHOLDER: 10", Play.Command("click", "rankBtn"));
        Assert.Contains("ACHIEVEMENT_ID_CHARACTER_1: 50%", Play.Command("click", "achievementBtn"));
    }

    /// <summary>Plays a paid purchase whose data is signed by signer, checked against key.</summary>
    static string Purchase(RSA key, RSA signer, string product)
    {
        // The key goes in as base64 SubjectPublicKeyInfo, and the signature is SHA-1 with PKCS#1
        // padding over the ASCII bytes. A new order id is made on each call, and one frame lets
        // the plugin finish.
        PP_PlayStore.instance.googlePublicKey = Convert.ToBase64String(key.ExportSubjectPublicKeyInfo());
        string order = "GPA." + Guid.NewGuid().ToString("N");
        string data = "{\"packageName\":\"com.ixmezo.feed\",\"orderId\":\"" + order + "\",\"productId\":\"" + product + "\",\"developerPayload\":\"\"}";
        byte[] signature = signer.SignData(Encoding.ASCII.GetBytes(data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
        PlayStorePlugin.getInstance().completePurchase(data, Convert.ToBase64String(signature));
        Play.Frame();
        return order;
    }

    /// <summary>From play: 10 right taps (the tutorial), a wrong one, then the results screen.</summary>
    static void ToResults()
    {
        // The first 10 blocks are the tutorial, the miss ends the run, and 2 s lets the results
        // panel come up.
        Play.Eat(10);
        Play.Miss();
        Play.Wait(2f);
        Assert.True(Play.Find<UI_GameOverPanel>().gameObject.activeSelf);
    }

    static double Progress(string achievement)
    {
        return PlayGamesPlatform.Instance.Progress[achievement];
    }

    static string Local(string key)
    {
        return LocalizationManager.instance.getText(key);
    }
}
