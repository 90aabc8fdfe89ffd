/*
 * Checks the rewarded ad that revives the ball after game over, and the plain in-game ad. AdLevel
 * builds the music, level 0, a loading panel with its LoadingText label, an AdsManager and a
 * fader. It runs one frame, then drops the ball below the track so the run is over. Internet puts
 * the device online when given a text and offline when given null; most tests set it before
 * AdLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The in-game ad, and the revive by ad after game over.
/// </summary>
public class InGameAdTests : GameTest
{
    AdsManager ads;
    GameObject loadPanel;
    Text loading;
    MusicManager music;

    void AdLevel()
    {
        music = Audio();
        Level(0);
        loadPanel = Panel("loadPanel", true);
        loading = Add<LoadingText>("LoadingText", l => l.load = Label("Loading"), loadPanel.transform).load;
        ads = Add<AdsManager>("AdsManager", a => a.loadPanel = loadPanel);
        Fader();
        Frames(1);
        // The ball fell off the track: game over.
        ball.transform.position = new Vector3(0f, -20f, 0f);
    }

    /// <summary>
    /// The theme is the MusicManager's first sound; the ad is expected to pause it, and closing the
    /// ad to resume it.
    /// </summary>
    bool ThemePlaying => music.sounds[0].source.isPlaying;

    [Fact]
    public void AWatchedAdRevivesTheBallAtTheRespawnPoint()
    {
        Internet("Mon, 14 Dec 2026 10:00:00 GMT");
        AdLevel();
        Answered(1);

        checkpoint.AdSave();
        Assert.False(controller.GOverPanel.activeSelf);
        FramesUntil(() => loadPanel.activeSelf);
        Assert.Equal("Loading.", loading.text);
        Assert.False(ThemePlaying);
        Frames(1);
        Assert.False(loadPanel.activeSelf);
        Assert.True(ThemePlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("adIsShown"));
        Assert.Equal(1, PlayerPrefs.GetInt("DailyUsedAd"));
        // The revive waits: after 20 frames the ball is still at -20, and two frames later it
        // stands at the respawn height of 0.
        Frames(19);
        Assert.Equal(-20f, ball.transform.position.y);
        Frames(2);
        Assert.Equal(0f, ball.transform.position.y);
        Assert.False(controller.gameover);
        Assert.True(ball.tapButton.activeSelf);
        Assert.False(controller.AdErrorPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("isAdSave"));
    }

    [Fact]
    public void OfflineOrPastTheDailyLimitNoAdShowsAndTheReviveFails()
    {
        Internet(null);
        AdLevel();
        checkpoint.AdSave();
        FramesUntil(() => controller.AdErrorPanel.activeSelf);
        Assert.False(loadPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("adIsShown"));

        // Back online, the ads initialize, so a second tap revives.
        Internet("Mon, 14 Dec 2026 10:00:00 GMT");
        checkpoint.AdSave();
        Answered(2);
        checkpoint.AdSave();
        FramesUntil(() => PlayerPrefs.GetInt("isAdSave") == 1);

        Engine.Reset();
        Internet("Mon, 14 Dec 2026 10:00:00 GMT");
        // With 25 ads already used the daily limit is past, so no ad shows and the count stays at
        // 25.
        PlayerPrefs.SetInt("DailyUsedAd", 25);
        // Deleting the key lets HasKey signal the moment the ad attempt writes its result.
        PlayerPrefs.DeleteKey("adIsShown");
        AdLevel();
        Answered(1);
        ads.showAd();
        FramesUntil(() => PlayerPrefs.HasKey("adIsShown"));
        Assert.False(loadPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("adIsShown"));
        Assert.Equal(25, PlayerPrefs.GetInt("DailyUsedAd"));
    }

    [Fact]
    public void CancellingTheAdCountsNothingAndTheCountdownEndsTheRun()
    {
        Internet("Mon, 14 Dec 2026 10:00:00 GMT");
        AdLevel();
        Answered(1);
        ads.showAd();
        FramesUntil(() => loadPanel.activeSelf);
        ads.cancel();
        Frames(1);
        Assert.False(loadPanel.activeSelf);
        Assert.True(controller.GameOverWithoutAds.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("DailyUsedAd"));
        Assert.Equal("5", ball.countText.text);

        // The countdown, which started at 5, reads 1 after 45 frames and 0 after 20 more, when
        // LevelSelect loads and the run ends.
        Frames(45);
        Assert.Equal("1", ball.countText.text);
        Frames(20);
        Assert.Equal("0", ball.countText.text);
        Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NoAdOnOfferShowsTheLastChanceCountdown()
    {
        AdLevel();
        // With Internet never called, AdFail goes straight to the countdown panel and skips
        // NoAdPanel.
        checkpoint.AdFail();
        Assert.False(controller.NoAdPanel.activeSelf);
        Assert.True(controller.GameOverWithoutAds.activeSelf);
        Assert.Equal("5", ball.countText.text);
    }
}
