using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, a new data folder and the Android platform, as a fresh
/// install on the game's target.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory("game").FullName;

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = data;
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Application.platform = RuntimePlatform.Android;
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(data, true);
    }

    /// <summary>
    /// A component on a new object, built inactive, set up, then activated, as a scene loads it.
    /// </summary>
    protected static T Add<T>(string name, Action<T> setup = null, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent);
        T component = gameObject.AddComponent<T>();
        setup?.Invoke(component);
        gameObject.SetActive(true);
        return component;
    }

    protected static GameObject Panel(string name, bool active = false)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }

    protected static Text Label(string text = "")
    {
        return Add<Text>("label", t => t.text = text);
    }

    /// <summary>
    /// The persistent music and sound objects of the "Main" scene, with their theme and sounds.
    /// </summary>
    protected static MusicManager Audio()
    {
        MusicManager music = Add<MusicManager>("MusicManager", m =>
        {
            m.MusicOff = Add<Image>("musicOff");
            m.sounds = new[] { new Sound1 { name = "Theme", loop = true } };
        });
        Add<AudioManager>("AudioManager", a => a.sounds = new[] { new Sound1 { name = "buttonSound" }, new Sound1 { name = "gemSound" }, new Sound1 { name = "Portal" } });
        return music;
    }

    protected static fader Fader()
    {
        return Add<fader>("fader", f =>
        {
            f.image = Add<Image>("fade");
            f.curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        });
    }

    protected gamecontroller controller;
    protected player ball;
    protected ChangeCheckpoint checkpoint;

    /// <summary>
    /// A level at game over: its controller and panels, the ball and the checkpoint.
    /// </summary>
    protected void Level(int gems)
    {
        Add<MainData>("MainData", m => m.GetSave = new saveData { gems = gems });
        controller = Add<gamecontroller>("GameController", c =>
        {
            c.gameObject.tag = "GameController";
            c.GOverPanel = Panel("GOverPanel", true);
            c.GameOverWithoutAds = Panel("GameOverWithoutAds");
            c.InsufficientGemsPanel = Panel("InsufficientGemsPanel");
            c.AdErrorPanel = Panel("AdErrorPanel");
            c.NoAdPanel = Panel("NoAdPanel", true);
            c.PauseButton = Panel("PauseButton");
            c.GemToUse = Label("x 1");
            c.GemToUse1 = Label("x 1");
            c.gameover = true;
        });
        ball = Add<player>("Ball", p =>
        {
            p.gameObject.tag = "Player";
            p.gameObject.AddComponent<Collider>();
            p.tapButton = Panel("tapButton");
            p.countText = Label();
        });
        checkpoint = Add<ChangeCheckpoint>("changeCheckpoint", c => c.spawnPoint = Panel("spawnPoint"));
        checkpoint.spawnPoint.transform.position = new Vector3(0f, 1f, 50f);
    }

    protected static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(deltaTime);
        }
    }

    /// <summary>
    /// Runs frames until the condition holds, as web requests finish in real time.
    /// </summary>
    protected static void FramesUntil(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Engine.Frame(0.02f);
            Thread.Sleep(5);
        }
        Assert.True(condition());
    }

    protected void WriteData(string file, string json)
    {
        File.WriteAllText(Path.Combine(data, file), json);
    }

    protected string ReadData(string file)
    {
        return File.ReadAllText(Path.Combine(data, file));
    }

    /// <summary>
    /// The internet, for the scripts' requests to google.com: a listener on 127.0.0.1 that answers
    /// each request with the given Date header, through the proxy setting. Without it, the proxy
    /// points at a closed port and the device is offline.
    /// </summary>
    protected static void Internet(string date)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        if (date == null)
        {
            listener.Stop();
        }
        else
        {
            new Thread(() => Answer(listener, date)) { IsBackground = true }.Start();
        }
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        served = 0;
    }

    static int served;

    /// <summary>
    /// Runs frames until the internet has answered that many requests, and a few more for the
    /// answers to reach the scripts.
    /// </summary>
    protected static void Answered(int requests)
    {
        FramesUntil(() => served >= requests);
        for (int i = 0; i < 5; i++)
        {
            Engine.Frame(0.02f);
            Thread.Sleep(20);
        }
    }

    static void Answer(TcpListener listener, string date)
    {
        while (true)
        {
            using TcpClient client = listener.AcceptTcpClient();
            using NetworkStream stream = client.GetStream();
            byte[] request = new byte[4096];
            stream.ReadAtLeast(request, 1, false);
            byte[] response = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + date + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
            stream.Write(response, 0, response.Length);
            Interlocked.Increment(ref served);
        }
    }
}
