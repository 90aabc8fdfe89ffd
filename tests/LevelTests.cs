/*
 * Checks reviving in a level, the chosen character, and the smaller level pieces. The tests use
 * the ball, controller and checkpoint once Level has run. Fall puts the ball below the track with
 * the game-over panel shown, as after a real fall. The checkpoint learns its respawn point only
 * from a trigger by the ball's own collider.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The revive with gems and the checkpoint, the chosen character, and the level pieces.
/// </summary>
public class LevelTests : GameTest
{
    void Fall()
    {
        ball.transform.position = new Vector3(0f, -20f, 60f);
        controller.GOverPanel.SetActive(true);
    }

    [Fact]
    public void GemsReviveAtTheCheckpointForOneTwoThenFour()
    {
        Level(7);
        Frames(1);
        // The ball entering the checkpoint sets the respawn point that the revives below return it
        // to.
        checkpoint.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        // Revives cost 1, 2, then 4 gems, so seven gems fall to 6, 4 and 0. The label shows the
        // next price, with 4 repeated after the third revive.
        int[] left = { 6, 4, 0 };
        string[] price = { "x 2", "x 4", "x 4" };
        for (int i = 0; i < 3; i++)
        {
            Fall();
            checkpoint.GemSave();
            Assert.Equal(new Vector3(0f, 1f, 50f), ball.transform.position);
            Assert.False(controller.GOverPanel.activeSelf);
            Assert.Equal(left[i], MainData.mainData.GetSave.gems);
            Assert.Equal(price[i], controller.GemToUse.text);
        }
        // A fourth revive is refused even with 20 gems, and the gems are left untouched.
        MainData.mainData.GetSave.gems = 20;
        Fall();
        checkpoint.GemSave();
        Assert.True(controller.InsufficientGemsPanel.activeSelf);
        Assert.Equal(20, MainData.mainData.GetSave.gems);
    }

    [Fact]
    public void TooFewGemsShowTheirPanelAndAReviveStopsTheCountdown()
    {
        Level(1);
        Frames(1);
        GameObject other = Panel("other", true);
        other.AddComponent<Collider>();
        // A collider other than the ball's leaves the respawn point at zero.
        checkpoint.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        Assert.Equal(Vector3.zero, checkpoint.respawn);
        checkpoint.GemSave();
        Fall();
        checkpoint.GemSave();
        Assert.True(controller.InsufficientGemsPanel.activeSelf);
        Assert.Equal(0, MainData.mainData.GetSave.gems);

        MainData.mainData.GetSave.gems = 2;
        // A gem revive in the middle of the countdown freezes it, so 60 more frames still show 4.
        ball.StartCoroutine("CountText1");
        Frames(15);
        checkpoint.GemSave();
        Frames(60);
        Assert.Equal("4", ball.countText.text);
    }

    [Theory]
    [InlineData(0, 0, 0, "skybox1")]
    [InlineData(8, 2, 2, "skybox1")]
    [InlineData(9, 1, 1, "skybox2")]
    public void TheChosenCharacterComesWithItsPlatformEffectAndSkybox(int index, int platform, int effect, string skybox)
    {
        PlayerPrefs.SetInt("PlayerIndex", index);
        PlayerManager manager = Add<PlayerManager>("PlayerManager", p =>
        {
            p.Player = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                p.Player[i] = Panel("Player" + i, true);
            }
            p.Platform = new[] { Panel("Platform0", true), Panel("Platform1", true), Panel("Platform2", true) };
            p.vfx = new[] { Panel("vfx0", true), Panel("vfx1", true), Panel("vfx2", true) };
            p.skybox1 = new Material { name = "skybox1" };
            p.skybox2 = new Material { name = "skybox2" };
        });
        Frames(1);
        // Active returns the indices of the active objects, so a one-element array means exactly
        // that object of the set stays on.
        Assert.Equal(new[] { index }, Active(manager.Player));
        Assert.Equal(new[] { platform }, Active(manager.Platform));
        Assert.Equal(new[] { effect }, Active(manager.vfx));
        Assert.Equal(skybox, RenderSettings.skybox.name);
    }

    static int[] Active(GameObject[] set)
    {
        return Enumerable.Range(0, set.Length).Where(i => set[i].activeSelf).ToArray();
    }

    [Fact]
    public void GemsPortalsAndTheCameraDoTheirPart()
    {
        // Gem 1 is saved as collected, so it is hidden while gem 0 stays.
        Add<GemsController>("GemsController", g => g.gemsData = new GemsData { gems = new[] { false, true } });
        GemManager gem0 = Add<GemManager>("gem0");
        GemManager gem1 = Add<GemManager>("gem1", g => g.gemIndex = 1);
        Audio();
        Level(0);
        GameObject exit = Panel("exit", true);
        exit.transform.position = new Vector3(5f, 0f, 100f);
        exit.tag = "meter";
        flytoMeter coin = Add<flytoMeter>("coin", f => f.meter = exit);
        PortalManager portal = Add<PortalManager>("portal", p =>
        {
            p.otherPortal = exit;
            p.Z = 2f;
        });
        Cameramover camera = Add<Cameramover>("camera", c =>
        {
            c.Player = ball.gameObject;
            c.SmoothTime = 0.3f;
        });
        Frames(1);
        coin.gameObject.SendMessage("OnTriggerEnter", exit.AddComponent<Collider>());
        Assert.True(gem0.gameObject.activeSelf);
        Assert.False(gem1.gameObject.activeSelf);

        portal.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        // The portal sends the ball to the exit's position moved by Z along z: 100 plus 2 gives
        // 102.
        Assert.Equal(new Vector3(5f, 0f, 102f), ball.transform.position);
        Frames(30);
        // After 30 frames the camera, smoothing over 0.3 seconds, is near the ball's z, and the
        // coin that touched the meter has flown close to it.
        Assert.InRange(camera.transform.position.z, 100f, 100.1f);
        Assert.InRange(camera.transform.position.y, 1.2f, 1.3f);
        Assert.InRange(coin.transform.position.z, 99f, 100f);
    }
}
