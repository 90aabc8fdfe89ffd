using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's state and panels, found by the tag GameController.
/// </summary>
public class gamecontroller : MonoBehaviour
{
    public GameObject GOverPanel;
    public GameObject GameOverWithoutAds;
    public GameObject InsufficientGemsPanel;
    public GameObject AdErrorPanel;
    public GameObject NoAdPanel;
    public GameObject PauseButton;

    // The next gem revive's price, on both game-over panels.
    public Text GemToUse;
    public Text GemToUse1;

    public bool gameover;
    public bool GameIsPaused;
}
