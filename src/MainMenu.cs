/*
 * Button handlers for menus and pause or win screens. Most of them fade to a named scene through
 * the assigned fader. Music toggles the theme and its stored setting, and GameGem and BackToPlay
 * remember the active scene and return to it. Start looks up scene objects and logs any it cannot
 * find. Home, Next and LevelSelect also reset the time scale and the pause flag, so they need
 * Gamecontroller to have been found.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    Scene mScene;
    string sceneName;

    gamecontroller Gamecontroller;
    GameData gameData;
    player Player;
    ConfirmPanel confirmPanel;
    MusicManager musicManager;
    isGameWin IsGameWin;

    public fader sceneFader;

    public Image musicOff;


    AudioManager audioManager;

    // Start is called before the first frame update
    void Start()
    {

        Screen.fullScreen = false;
        // An object tagged "GameController" that lacks the script also leaves Gamecontroller null,
        // which the next check logs.
        GameObject GC = GameObject.FindWithTag("GameController");
        if (GC != null)
        {
            Gamecontroller = GC.GetComponent<gamecontroller>();
        }
        if (Gamecontroller == null)
        {
            Debug.Log("Cannot Find Gamecontroller Script");
        }

        Player = FindObjectOfType<player>();
        if (Player == null)
        {
            Debug.Log("Cannot Find Player Script");
        }
        gameData = FindObjectOfType<GameData>();
        if (gameData == null)
        {
            Debug.Log("Cannot Find GameData Script");
        }

        confirmPanel = FindObjectOfType<ConfirmPanel>();
        if (confirmPanel == null)
        {
            Debug.Log("Cannot Find ConfirmPanel Script");
        }
        if (musicOff == null)
        {
            Debug.Log("No Error");
        }

        IsGameWin = FindObjectOfType<isGameWin>();
        musicManager = FindObjectOfType<MusicManager>();
        audioManager = FindObjectOfType<AudioManager>();


        // "Music" 0 means music on, and GetInt also returns 0 when the key is unset, so the off
        // icon is hidden by default.
        if (PlayerPrefs.GetInt("Music") == 0 && musicOff != null)
        {
            musicOff.enabled = false;

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Music()
    {
        Debug.Log("1");
        // Toggles the setting: 0 becomes 1, which pauses "Theme" and shows the off icon; 1 becomes
        // 0, which plays it and hides the icon.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            audioManager.ButtonSound();
            PlayerPrefs.SetInt("Music", 1);
            musicOff.enabled = true;
            musicManager.Pause("Theme");
            Debug.Log("2");
        }

        else
        {
            audioManager.ButtonSound();
            PlayerPrefs.SetInt("Music", 0);
            musicOff.enabled = false;
            musicManager.Play("Theme");
            Debug.Log("3");
        }
    }


    public void Play()
    {
        sceneFader.FadeTo("LevelSelect");
    }

    public void Back()
    {
        sceneFader.FadeTo("Main");
    }

    public void Main1()
    {
        sceneFader.FadeTo("Main1");
    }

    public void GameGem()
    {
        mScene = SceneManager.GetActiveScene();
        sceneName = mScene.name;
        // Stored in PlayerPrefs so BackToPlay can still name this scene after Main2 has replaced
        // it.
        PlayerPrefs.SetString("LastScene", sceneName);
        sceneFader.FadeTo("Main2");
    }

    public void BackToPlay()
    {
        string lastScene = PlayerPrefs.GetString("LastScene");
        sceneFader.FadeTo(lastScene);
    }

    public void Home()
    {
        sceneFader.FadeTo("Main");
        // Time.timeScale carries over to the next scene, so it is reset here along with the pause
        // flag.
        Time.timeScale = 1f;
        Gamecontroller.GameIsPaused = false;
        // Home and Next set gameWin on leaving; LevelSelect does not touch it.
        IsGameWin.gameWin = true;
    }

    public void Next()
    {
        sceneFader.FadeTo("LevelSelect");
        Time.timeScale = 1f;
        Gamecontroller.GameIsPaused = false;
        IsGameWin.gameWin = true;
    }

    public void LevelSelect()
    {
        sceneFader.FadeTo("LevelSelect");
        Time.timeScale = 1f;
        Gamecontroller.GameIsPaused = false;
    }
}
