/*
 * Checks the level select. LevelSelect writes player.bytes for three levels before GameData loads
 * it. It then builds lifeSystem, a fader, a ConfirmPanel with three star images and its labels,
 * and a LevelButton for level 3, and runs one frame. The tests open the panel, press Play, and
 * check the lives kept under Lives and LifeUpdateTime in PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level select's confirm panel and the lives it spends.
/// </summary>
public class LevelSelectTests : GameTest
{
    LevelButton button;
    ConfirmPanel panel;
    lifeSystem lives;

    void LevelSelect()
    {
        WriteData("player.bytes", "{\"stars\":[0,0,2],\"highScores\":[0,0,0],\"totalCoins\":[0,0,40],\"gemsToCollect\":[3,3,3],\"gemsCollected\":[0,0,2]}");
        Add<GameData>("GameData");
        lives = Add<lifeSystem>("lifeSystem", l => l.NoLivePanel = Panel("NoLivePanel"));
        fader sceneFader = Fader();
        GameObject confirm = Panel("ConfirmPanel");
        panel = confirm.AddComponent<ConfirmPanel>();
        panel.Fader = sceneFader;
        panel.stars = new[] { Add<Image>("star1"), Add<Image>("star2"), Add<Image>("star3") };
        // The stars start disabled, so the test sees only the ones the panel turns on.
        Array.ForEach(panel.stars, s => s.enabled = false);
        panel.levelText = Label();
        panel.highScoreText = Label();
        panel.TotalCoinsText = Label();
        button = Add<LevelButton>("Level3", b =>
        {
            b.confirmPanel = confirm;
            b.level = 3;
        });
        Frames(1);
    }

    [Fact]
    public void ALevelButtonOpensItsPanelAndPlaySpendsALife()
    {
        LevelSelect();
        button.ShowConfirmPanel();
        Assert.Equal("level 3", panel.levelText.text);
        Assert.Equal("x 1/3", panel.highScoreText.text);
        Assert.Equal("x 40", panel.TotalCoinsText.text);
        // Level 3 holds two stars in the saved data, so the first two images are on.
        Assert.Equal(new[] { true, true, false }, Array.ConvertAll(panel.stars, s => s.enabled));
        Frames(1);
        panel.Play();
        // A full set of five lives drops to four.
        Assert.Equal(4, PlayerPrefs.GetInt("Lives"));
        Frames(12);
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithoutLivesTheNoLivesPanelShowsUntilHalfAnHourPasses()
    {
        LevelSelect();
        button.ShowConfirmPanel();
        Frames(1);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(1, lives.UseLife());
        }
        panel.Play();
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(lives.NoLivePanel.activeSelf);
        Assert.Equal(new[] { false, false, false }, Array.ConvertAll(panel.stars, s => s.enabled));

        // Seventy minutes at one life per half hour restore two whole lives, taking zero to two; a
        // day's wait fills them to the cap of five.
        PlayerPrefs.SetString("LifeUpdateTime", DateTime.Now.AddMinutes(-70).ToString());
        Engine.Reset();
        LevelSelect();
        Assert.Equal(2, PlayerPrefs.GetInt("Lives"));
        PlayerPrefs.SetString("LifeUpdateTime", DateTime.Now.AddDays(-1).ToString());
        Engine.Reset();
        LevelSelect();
        Assert.Equal(5, PlayerPrefs.GetInt("Lives"));
    }
}
