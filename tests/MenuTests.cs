/*
 * Checks the menu buttons, the music and sound switches, and the coin and gem labels. Menu builds
 * a fader and a MainMenu that uses it. Scene changes go through the fader, so the tests run about
 * a dozen frames before reading the active scene. Load asks for a scene and runs one frame,
 * because SceneManager applies a pending load only at the end of a frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scene changes from the menus, the music and sound switches, the coin and gem labels.
/// </summary>
public class MenuTests : GameTest
{
    MainMenu Menu(Image musicOff = null)
    {
        fader sceneFader = Fader();
        return Add<MainMenu>("MainMenu", m =>
        {
            m.sceneFader = sceneFader;
            m.musicOff = musicOff;
        });
    }

    static string Scene => SceneManager.GetActiveScene().name;

    void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(1);
    }

    [Fact]
    public void PlayFadesOutThenOpensTheLevelSelect()
    {
        MainMenu menu = Menu();
        Frames(11);
        menu.Play();
        Frames(5);
        // Five frames into the fade the image is about half opaque and the scene has not changed
        // yet; six more frames complete the change.
        Assert.InRange(menu.sceneFader.image.color.a, 0.4f, 0.6f);
        Assert.NotEqual("LevelSelect", Scene);
        Frames(6);
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void GemShopReturnsToTheSceneLeftAndBackToLevelSelectFades()
    {
        Load("Level2");
        Menu().GameGem();
        Frames(12);
        // The gem shop remembers the scene it was opened from, so BackToPlay returns to Level2.
        Assert.Equal("Main2", Scene);
        Menu().BackToPlay();
        Frames(12);
        Assert.Equal("Level2", Scene);
        Fader();
        backToLevelSelect back = Add<backToLevelSelect>("back", b => b.sceneToLoad = "LevelSelect");
        Frames(1);
        back.BackToLevelSelect();
        Frames(12);
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void HomeNextAndLevelSelectLeaveThePause()
    {
        foreach (string button in new[] { "Home", "Next", "LevelSelect" })
        {
            Engine.Reset();
            gamecontroller controller = Add<gamecontroller>("GameController", c => c.gameObject.tag = "GameController");
            isGameWin win = Add<isGameWin>("isGameWin");
            MainMenu menu = Menu();
            Frames(1);
            Time.timeScale = 0f;
            controller.GameIsPaused = true;
            // Each button is called by name through reflection. Every one must restore the time
            // scale and unpause; Home and Next also set gameWin, and only Home goes to Main.
            typeof(MainMenu).GetMethod(button).Invoke(menu, null);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(controller.GameIsPaused);
            Assert.Equal(button != "LevelSelect", win.gameWin);
            Frames(12);
            Assert.Equal(button == "Home" ? "Main" : "LevelSelect", Scene);
        }
    }

    [Fact]
    public void MusicAndSoundSwitches()
    {
        MusicManager music = Audio();
        Image musicOff = Add<Image>("musicOff");
        MainMenu menu = Menu(musicOff);
        Frames(1);
        AudioSource theme = music.sounds[0].source;
        Assert.True(theme.isPlaying);
        // Music toggles the theme and shows the musicOff image while the music is off.
        menu.Music();
        Assert.False(theme.isPlaying);
        Assert.True(musicOff.enabled);
        menu.Music();
        Assert.True(theme.isPlaying);
        Assert.False(musicOff.enabled);

        Image soundOff = Add<Image>("soundOff");
        AudioManager audio = Add<AudioManager>("AudioManager", a =>
        {
            a.sounds = new[] { new Sound1 { name = "buttonSound" } };
            a.SoundOff = soundOff;
        });
        audio.Sound();
        Assert.True(soundOff.enabled);
        // With sound off the button sound does not play; a second Sound call turns it back on.
        audio.ButtonSound();
        Assert.False(audio.sounds[0].source.isPlaying);
        audio.Sound();
        audio.ButtonSound();
        Assert.True(audio.sounds[0].source.isPlaying);

        Sound sound = Add<Sound>("Sound");
        // Sound.Music hides its own object and saves 1 under Sound; a second call shows it again.
        sound.Music();
        Assert.False(sound.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        sound.Music();
        Assert.True(sound.gameObject.activeSelf);
    }

    [Fact]
    public void MusicSavedOffStaysOffAndASecondMusicManagerGoes()
    {
        // A saved Music value of 1 keeps the theme silent from the start.
        PlayerPrefs.SetInt("Music", 1);
        MusicManager music = Audio();
        Frames(1);
        Assert.False(music.sounds[0].source.isPlaying);
        MusicManager second = Add<MusicManager>("MusicManager", m => m.sounds = new[] { new Sound1 { name = "Theme" } });
        // The second MusicManager is destroyed, so it compares equal to null. Its fields can still
        // be read, and its sound never got a source.
        Assert.True(second == null);
        Assert.Null(second.sounds[0].source);
    }

    [Fact]
    public void CoinsAndGemsShowMainDataOnTheirLabels()
    {
        Add<MainData>("MainData", m => m.GetSave = new saveData { totalCoins = 120, gems = 7 });
        CoinsAndGems labels = Add<CoinsAndGems>("CoinsAndGems", c =>
        {
            c.CoinsText = Label();
            c.GemsText = Label();
        });
        Frames(1);
        // Both labels put a space before the number.
        Assert.Equal(" 120", labels.CoinsText.text);
        Assert.Equal(" 7", labels.GemsText.text);
    }
}
