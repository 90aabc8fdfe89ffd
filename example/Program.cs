// The start: does the engine's part for one play session. It builds each scene's objects as the
// scene would hold them, runs frames, taps what a player would and prints what the player would
// read. Nothing of the game's own logic is here.
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static Slider slider;
    static Text coins, gems, levelText, gemsLeft, levelCoins;
    static Image musicOff;
    static MainMenu mainMenu;
    static MusicManager musicManager;
    static LevelButton levelButton;
    static ConfirmPanel confirmPanel;
    static TextMeshProUGUI countdown;
    static GameObject ball, camera, checkpoint, portal, noLives;
    static GameObject[] characters, platforms, effects;

    public static void Main(string[] args)
    {
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "ballgame"));
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Application.platform = RuntimePlatform.Android;
        bool saved = File.Exists(Path.Combine(Application.persistentDataPath, "data.bytes"));
        Console.WriteLine("Data folder: " + Application.persistentDataPath + (saved ? " (saved data of an earlier start)" : " (first start)"));
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);

        SceneManager.LoadScene("Loading");
        Run(0.1f);
        while (SceneManager.GetActiveScene().name == "Loading")
        {
            Print("loading bar " + slider.value.ToString("0.00"));
            Run(0.1f);
        }
        Run(1f);
        Print("coins" + coins.text + ", gems" + gems.text + ", music " + Music());

        Tap("Music", mainMenu.Music);
        Print("music " + Music());
        Tap("Music", mainMenu.Music);
        Print("music " + Music());

        Tap("Play", mainMenu.Play);
        Run(2f);
        Print("level 1's button");
        Tap("level 1", levelButton.ShowConfirmPanel);
        Print(levelText.text + ", gems " + gemsLeft.text + ", coins " + levelCoins.text);
        Run(0.1f);
        Tap("Play", confirmPanel.Play);
        Run(1.5f);
        if (noLives.activeSelf)
        {
            Print("no lives left: the no-lives panel shows");
            Leave();
            return;
        }
        Print("countdown " + countdown.text + ", " + Array.Find(characters, c => c.activeSelf).name + " on " + Array.Find(platforms, p => p.activeSelf).name + " with " + Array.Find(effects, e => e.activeSelf).name + " under " + RenderSettings.skybox.name);
        Run(1f);
        Print("countdown " + countdown.text);
        Run(1f);
        Print("countdown " + countdown.text);

        Console.WriteLine("> the ball rolls into the checkpoint");
        ball.transform.position = checkpoint.transform.position;
        checkpoint.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Run(1f);
        Print("ball at " + ball.transform.position + ", camera at " + camera.transform.position);
        Console.WriteLine("> the ball rolls into a portal");
        ball.transform.position = portal.transform.position;
        portal.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Run(2f);
        Print("ball at " + ball.transform.position + ", camera at " + camera.transform.position);

        Leave();
    }

    static void Leave()
    {
        Console.WriteLine("> the player leaves the game");
        MainData.mainData.gameObject.SendMessage("OnApplicationFocus", false);
        GemsController.gemsController.gameObject.SendMessage("OnApplicationFocus", false);
    }

    static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - 0.001f; t += 0.1f)
        {
            Engine.Frame(0.1f);
        }
    }

    static void Tap(string button, Action onClick)
    {
        Console.WriteLine("> tap " + button);
        onClick();
        Run(0.1f);
    }

    static void Print(string seen)
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] " + seen);
    }

    static string Music()
    {
        return (musicManager.sounds[0].source.isPlaying ? "playing" : "paused") + (musicOff.enabled ? ", music-off icon shown" : "");
    }

    /// <summary>
    /// A component on a new object, built inactive, set up, then activated, as a scene loads it.
    /// </summary>
    static T Add<T>(string name, Action<T> setup = null, GameObject parent = null) where T : Component, new()
    {
        GameObject gameObject = Make(name, false, parent);
        T component = gameObject.AddComponent<T>();
        setup?.Invoke(component);
        gameObject.SetActive(true);
        return component;
    }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    static Text Label(string text = "")
    {
        return Add<Text>("Text", t => t.text = text);
    }

    static fader Fader()
    {
        return Add<fader>("Fader", f =>
        {
            f.image = Add<Image>("FadeImage");
            f.curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        });
    }

    static AudioManager Sounds()
    {
        return Add<AudioManager>("AudioManager", a => a.sounds = new[]
        {
            new Sound1 { name = "buttonSound", clip = new AudioClip() },
            new Sound1 { name = "gemSound", clip = new AudioClip() },
            new Sound1 { name = "Portal", clip = new AudioClip() }
        });
    }

    static GameObject[] Set(string name, int count)
    {
        GameObject[] set = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            set[i] = Make(name + i);
        }
        return set;
    }

    static void Build(string scene)
    {
        if (scene == "Loading")
        {
            slider = Add<Slider>("Slider");
            Add<LevelLoader>("LevelLoader", l => l.slider = slider);
        }
        else if (scene == "Main")
        {
            Add<MainData>("MainData", m => m.GetSave = new saveData { PlayerPurchase = new bool[10] });
            Add<GemsController>("GemsController", g => g.gemsData = new GemsData { gems = new bool[30] });
            Add<MusicManager>("MusicManager", m =>
            {
                m.MusicOff = Add<Image>("MusicOffIcon");
                m.sounds = new[] { new Sound1 { name = "Theme", clip = new AudioClip(), loop = true } };
            });
            musicManager = MusicManager.instance;
            Sounds();
            Add<firstRun>("FirstRun");
            fader sceneFader = Fader();
            musicOff = Add<Image>("MusicOff");
            mainMenu = Add<MainMenu>("MainMenu", m =>
            {
                m.sceneFader = sceneFader;
                m.musicOff = musicOff;
            });
            coins = Label();
            gems = Label();
            Add<CoinsAndGems>("CoinsAndGems", c =>
            {
                c.CoinsText = coins;
                c.GemsText = gems;
            });
        }
        else if (scene == "LevelSelect")
        {
            Add<GameData>("GameData");
            noLives = Make("NoLivePanel", false);
            Add<lifeSystem>("LifeSystem", l => l.NoLivePanel = noLives);
            fader sceneFader = Fader();
            GameObject panel = Make("ConfirmPanel", false);
            confirmPanel = panel.AddComponent<ConfirmPanel>();
            confirmPanel.Fader = sceneFader;
            confirmPanel.stars = new[] { Add<Image>("Star1"), Add<Image>("Star2"), Add<Image>("Star3") };
            confirmPanel.levelText = levelText = Label();
            confirmPanel.highScoreText = gemsLeft = Label();
            confirmPanel.TotalCoinsText = levelCoins = Label();
            levelButton = Add<LevelButton>("Level1Button", b =>
            {
                b.confirmPanel = panel;
                b.level = 1;
            });
        }
        else if (scene == "Level1")
        {
            Sounds();
            Fader();
            ball = Make("Ball", false);
            ball.tag = "Player";
            ball.AddComponent<Collider>();
            ball.AddComponent<player>().tapButton = Make("TapButton", false);
            ball.SetActive(true);
            Add<gamecontroller>("GameController", g =>
            {
                g.gameObject.tag = "GameController";
                g.GOverPanel = Make("GameOverPanel", false);
                g.GameOverWithoutAds = Make("GameOverWithoutAds", false);
                g.InsufficientGemsPanel = Make("InsufficientGemsPanel", false);
                g.AdErrorPanel = Make("AdErrorPanel", false);
                g.NoAdPanel = Make("NoAdPanel", false);
                g.PauseButton = Make("PauseButton");
                g.GemToUse = Label("x 1");
                g.GemToUse1 = Label("x 1");
            });
            checkpoint = Add<ChangeCheckpoint>("changeCheckpoint", c =>
            {
                c.transform.position = new Vector3(0f, 0f, 20f);
                c.spawnPoint = Make("SpawnPoint");
                c.spawnPoint.transform.position = new Vector3(0f, 0.5f, 22f);
            }).gameObject;
            characters = Set("Character", 10);
            platforms = Set("Platform", 3);
            effects = Set("Effect", 3);
            Add<PlayerManager>("PlayerManager", p =>
            {
                p.Player = characters;
                p.Platform = platforms;
                p.vfx = effects;
                p.skybox1 = new Material { name = "Skybox1" };
                p.skybox2 = new Material { name = "Skybox2" };
            });
            camera = Add<Cameramover>("Camera", c =>
            {
                c.Player = ball;
                c.SmoothTime = 0.3f;
            }).gameObject;
            portal = Make("PortalA", false);
            GameObject exit = Make("PortalB", false);
            portal.transform.position = new Vector3(0f, 0f, 40f);
            exit.transform.position = new Vector3(6f, 0f, 70f);
            PortalManager entry = portal.AddComponent<PortalManager>();
            entry.otherPortal = exit;
            entry.Z = 2f;
            exit.AddComponent<PortalManager>().otherPortal = portal;
            portal.SetActive(true);
            exit.SetActive(true);
            countdown = Add<TextMeshProUGUI>("CountdownText");
            Add<countdowntext>("Countdown", c => c.countdown = countdown);
        }
        Print("scene loaded");
    }
}
