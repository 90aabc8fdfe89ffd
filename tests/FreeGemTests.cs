/*
 * Checks the hourly free gem through freeGem. Shop builds MainData holding three gems, the audio,
 * a PlayerMenu gem label, and a freeGem with its timer label and four panels, then runs one frame
 * so the gem state is read. Each test sets FreeGems and GemUpdateTime in PlayerPrefs before
 * calling Shop. The setups that follow Engine.Reset rely on PlayerPrefs keeping what the earlier
 * steps wrote.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// One free gem an hour, its timer label, and claiming it.
/// </summary>
public class FreeGemTests : GameTest
{
    PlayerMenu menu;

    freeGem Shop()
    {
        Add<MainData>("MainData", m => m.GetSave = new saveData { gems = 3 });
        Audio();
        menu = Add<PlayerMenu>("PlayerMenu", p => p.gems = Label());
        freeGem free = Add<freeGem>("freeGem", f =>
        {
            f.timer = Label();
            f.ActiveGem = Panel("ActiveGem");
            f.NotActive = Panel("NotActive");
            f.Stars = Panel("Stars");
            f.backGlow = Panel("backGlow");
        });
        Frames(1, 0f);
        return free;
    }

    [Fact]
    public void AFreeGemComesAfterAnHourAndGemClaimsIt()
    {
        PlayerPrefs.SetInt("FreeGems", 0);
        PlayerPrefs.SetString("GemUpdateTime", DateTime.Now.ToString());
        freeGem free = Shop();
        Frames(2, 0.5f);
        // Either second is accepted, because the real clock may tick between saving GemUpdateTime
        // and reading the label.
        Assert.Matches("^59:5[89]$", free.timer.text);
        Assert.True(free.NotActive.activeSelf);
        free.Gem();
        Assert.Equal(3, MainData.mainData.GetSave.gems);

        Frames(1, 3600f);
        Assert.True(free.ActiveGem.activeSelf);
        free.Gem();
        Assert.Equal(4, MainData.mainData.GetSave.gems);
        Assert.Equal(" 4", menu.gems.text);
        Assert.True(free.Stars.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("FreeGems"));
        Frames(11);
        Assert.False(free.Stars.activeSelf);
    }

    [Fact]
    public void TimeWhileClosedCountsAndOnlyOneGemWaits()
    {
        PlayerPrefs.SetInt("FreeGems", 0);
        PlayerPrefs.SetString("GemUpdateTime", DateTime.Now.AddMinutes(-30.5).ToString());
        freeGem free = Shop();
        // Saved 30.5 minutes ago, the gem has 29.5 minutes left, so the label starts with 29.
        Assert.StartsWith("29:", free.timer.text);

        Engine.Reset();
        PlayerPrefs.SetString("GemUpdateTime", DateTime.Now.AddHours(-2.5).ToString());
        free = Shop();
        // Two and a half hours have passed, yet only one gem waits, so two taps raise three gems
        // to four.
        free.Gem();
        free.Gem();
        Assert.Equal(4, MainData.mainData.GetSave.gems);

        // A gem that waited hours and is then claimed: the next one is an hour away.
        Engine.Reset();
        PlayerPrefs.SetInt("FreeGems", 1);
        PlayerPrefs.SetString("GemUpdateTime", DateTime.Now.AddHours(-5).ToString());
        Shop().Gem();
        Engine.Reset();
        Assert.True(Shop().NotActive.activeSelf);
    }
}
