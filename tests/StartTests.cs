/*
 * Checks first-run setup and the loading screen. firstRun must set isFirst, seed UnlockLevel10 and
 * PlayerIndex, and copy the streaming-asset data files into the data folder only on Android.
 * LevelLoader's slider is sampled partway through and again after Main becomes the active scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The first run's preferences and starting data, and the loading screen.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void FirstRunSetsThePreferencesAndCopiesTheStartingData()
    {
        Add<firstRun>("firstRun");
        Frames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("isFirst"));
        Assert.True(PlayerPrefs.HasKey("UnlockLevel10"));
        Assert.True(PlayerPrefs.HasKey("PlayerIndex"));
        foreach (string file in new[] { "data.bytes", "Gemdata.bytes", "player.bytes" })
        {
            // Compares the text of each copied file with its streaming-assets source.
            Assert.Equal(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file)), ReadData(file));
        }
    }

    [Fact]
    public void FirstRunRunsOnceAndCopiesOnlyOnAndroid()
    {
        // On a non-Android platform no data file is copied.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Add<firstRun>("firstRun");
        Frames(2);
        Assert.False(File.Exists(Path.Combine(data, "data.bytes")));

        Engine.Reset();
        Application.platform = RuntimePlatform.Android;
        // A preset PlayerIndex of 8 is kept, and data.bytes is not copied.
        PlayerPrefs.SetInt("PlayerIndex", 8);
        Add<firstRun>("firstRun");
        Frames(2);
        Assert.Equal(8, PlayerPrefs.GetInt("PlayerIndex"));
        Assert.False(File.Exists(Path.Combine(data, "data.bytes")));
    }

    [Fact]
    public void TheLoadingScreenFillsItsSliderAndOpensMain()
    {
        Slider slider = Add<Slider>("slider");
        Add<LevelLoader>("LevelLoader", l => l.slider = slider);
        Frames(2);
        // After two frames the slider is partway, between 0.3 and 0.4; after two more it is full
        // and Main is active.
        Assert.InRange(slider.value, 0.3f, 0.4f);
        Frames(2);
        Assert.Equal(1f, slider.value);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }
}
