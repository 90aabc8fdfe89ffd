/*
 * Exercises the shop's rewarded-ad flow from start to finish. Each test seeds PlayerPrefs counters
 * and the reported time before Shop builds the scene. It then lets the shop's pending requests be
 * answered and calls the public button methods in the order a player would. The only results
 * checked are panel visibility, label texts and PlayerPrefs keys. Engine.Reset starts a fresh
 * scene, and PlayerPrefs written after it seed the next build.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shop's ads for balls, coins and gems, their daily limits and reset.
/// </summary>
public class ShopAdTests : GameTest
{
    /// <summary>
    /// Fixed server time keeps the day-change logic deterministic; tests pair it with an oldDate of
    /// the same day or the day before.
    /// </summary>
    const string Today = "Mon, 14 Dec 2026 10:00:00 GMT";

    AdPurchaseBall1 shop;
    PlayerMenu playerMenu;
    Text loading;

    /// <summary>
    /// Adds the save data, audio and player menu before the shop component, then advances one frame
    /// so the shop's startup has run before a test acts.
    /// </summary>
    void Shop()
    {
        Add<MainData>("MainData", m => m.GetSave = new saveData());
        Audio();
        playerMenu = Add<PlayerMenu>("PlayerMenu", p =>
        {
            // Ten buy buttons are needed because the ball test checks that index 6 is hidden once
            // the ball's ad limit is reached.
            p.BuyButtons = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                p.BuyButtons[i] = Panel("BuyButton" + i, true);
            }
            p.gems = Label();
        });
        GameObject loadPanel = Panel("loadPanel", true);
        // The loading label is kept so tests can read the text shown on the loading panel.
        loading = Add<LoadingText>("LoadingText", l => l.load = Label("Loading"), loadPanel.transform).load;
        shop = Add<AdPurchaseBall1>("AdPurchaseBall1", s =>
        {
            s.ErrorPanel = Panel("ErrorPanel");
            s.Ball1Text = Label();
            s.Ball2Text = Label();
            s.Ball3Text = Label();
            s.Ball4Text = Label();
            s.coins = Label();
            s.gems = Label();
            s.loadPanel = loadPanel;
            s.fakeButton1 = Panel("fakeButton1");
            s.fakeButton2 = Panel("fakeButton2");
            s.fakeButton3 = Panel("fakeButton3");
            s.fakeButton4 = Panel("fakeButton4");
            s.fakeButton5 = Panel("fakeButton5");
            s.ballPurchasePanel = Panel("ballPurchasePanel");
            s.coinPurchasePanel = Panel("coinPurchasePanel");
            s.gemPurchasePanel = Panel("gemPurchasePanel");
            s.fakeStore = Panel("fakeStore");
        });
        Frames(1);
    }

    [Fact]
    public void BallCoinAndGemAdsPayOut()
    {
        Internet(Today);
        // A count of 24 out of 25 means one more ad reaches the limit: the label goes from "24/25"
        // to "25/25".
        PlayerPrefs.SetInt("Ball1Ad", 24);
        Shop();
        Answered(2);
        Assert.Equal("24/25", shop.Ball1Text.text);

        // Reaching 25 deletes the Ball1Ad key, sets BallUsedAds to 1 and hides buy button 6.
        shop.BallButton1();
        shop.showAd();
        FramesUntil(() => shop.ballPurchasePanel.activeSelf);
        Assert.Equal("25/25", shop.Ball1Text.text);
        Assert.False(playerMenu.BuyButtons[6].activeSelf);
        Assert.False(PlayerPrefs.HasKey("Ball1Ad"));
        Assert.Equal(1, PlayerPrefs.GetInt("BallUsedAds"));

        // The gem ad shows the loading text, then the gems label reads " 2" and fakeButton4 is
        // shown.
        shop.ShopButton4();
        shop.showShopAd();
        FramesUntil(() => shop.gemPurchasePanel.activeSelf);
        Assert.Equal("Loading.", loading.text);
        Frames(1);
        Assert.Equal(" 2", shop.gems.text);
        Assert.True(shop.fakeButton4.activeSelf);

        // The coin ad gives " 15" coins and sets Ad1 to 1, and DailyUsedAd reaches 3 because the
        // ball, gem and coin ads all count toward it.
        shop.ShopButton1();
        shop.showShopAd();
        FramesUntil(() => shop.coinPurchasePanel.activeSelf);
        Frames(1);
        Assert.Equal(" 15", shop.coins.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Ad1"));
        Assert.Equal(3, PlayerPrefs.GetInt("DailyUsedAd"));
    }

    [Fact]
    public void TheDailyLimitsRefuseAnotherAd()
    {
        Internet(Today);
        // An oldDate equal to the day of Today means no reset happens, so the seeded BallUsedAds
        // of 25 stays at the limit and the ball ad is refused.
        PlayerPrefs.SetString("oldDate", "2026-12-14");
        PlayerPrefs.SetInt("BallUsedAds", 25);
        Shop();
        Answered(2);
        shop.BallButton2();
        shop.showAd();
        FramesUntil(() => shop.ErrorPanel.activeSelf);

        shop.ErrorPanel.SetActive(false);
        // Raises the shared daily counter to its limit after cancelling, so the coin ad is refused
        // too.
        PlayerPrefs.SetInt("DailyUsedAd", 25);
        shop.Cancel();
        shop.ShopButton2();
        shop.showShopAd();
        FramesUntil(() => shop.ErrorPanel.activeSelf);
        Frames(2);
        // Ball 2's counter stays at "0/25", and the coin panel never opens.
        Assert.Equal("0/25", shop.Ball2Text.text);
        Assert.False(shop.coinPurchasePanel.activeSelf);
    }

    [Fact]
    public void ANewDayOnTheInternetClearsTheDailyCounters()
    {
        Internet(Today);
        // An oldDate from the day before makes the answered time trigger a reset: oldDate moves to
        // today, the counters drop to 0, and fakeButton3 is hidden because Ad3 was cleared.
        PlayerPrefs.SetString("oldDate", "2026-12-13");
        PlayerPrefs.SetInt("DailyUsedAd", 25);
        PlayerPrefs.SetInt("BallUsedAds", 25);
        PlayerPrefs.SetInt("Ad3", 1);
        Shop();
        Answered(2);
        Assert.Equal("2026-12-14", PlayerPrefs.GetString("oldDate"));
        Assert.Equal(0, PlayerPrefs.GetInt("DailyUsedAd"));
        Assert.Equal(0, PlayerPrefs.GetInt("BallUsedAds"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ad3"));
        Assert.False(shop.fakeButton3.activeSelf);

        // After the first phase has stored today's oldDate, the second build sees no day change
        // and keeps DailyUsedAd at 3.
        Engine.Reset();
        PlayerPrefs.SetInt("DailyUsedAd", 3);
        Shop();
        Answered(2);
        Assert.Equal(3, PlayerPrefs.GetInt("DailyUsedAd"));
    }

    [Fact]
    public void OfflineTheShopShowsTheErrorPanelAndKeepsTheCounters()
    {
        // With no reported time, the shop shows the error panel, fakeStore stays visible and
        // DailyUsedAd keeps its value of 4.
        Internet(null);
        PlayerPrefs.SetString("oldDate", "2026-12-13");
        PlayerPrefs.SetInt("DailyUsedAd", 4);
        Shop();
        shop.StoreMenu();
        shop.ShopButton1();
        shop.showShopAd();
        FramesUntil(() => shop.ErrorPanel.activeSelf);
        Assert.True(shop.fakeStore.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("DailyUsedAd"));

        // Once time is available, reopening the store and answering three requests hides
        // fakeStore; the next showShopAd opens the coin panel.
        Internet(Today);
        shop.StoreMenu();
        shop.showShopAd();
        Answered(3);
        Assert.False(shop.fakeStore.activeSelf);
        shop.showShopAd();
        FramesUntil(() => shop.coinPurchasePanel.activeSelf);
    }

    [Fact]
    public void CancelLoadDropsTheAdInProgress()
    {
        Internet(Today);
        Shop();
        Answered(2);
        shop.ShopButton3();
        shop.showShopAd();
        // Cancelling while the load panel is up hides it, the coin panel never opens, and Ad3
        // stays 0.
        FramesUntil(() => shop.loadPanel.activeSelf);
        shop.CancelLoad();
        Frames(2);
        Assert.False(shop.loadPanel.activeSelf);
        Assert.False(shop.coinPurchasePanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Ad3"));
    }
}
