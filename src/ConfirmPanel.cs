/*
 * Level-start confirmation panel. Each time it is enabled, it reads the stars, coins and gem
 * counts for this level from GameData's saveData at index level − 1 and shows them. Play spends a
 * life through lifeSystem and fades to the scene "Level" + level. If UseLife does not return 1, it
 * swaps this panel for the no-lives panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPanel : MonoBehaviour
{

    public fader Fader;
    lifeSystem LifeSystem;
    LevelButton levelButton;

    [Header("Level Information")]
    public string levelToLoad;
    public int level;
    GameData gameData;
    int starsActive;
    int highScore;
    int totalCoins;

    [Header("UI Stuff")]
    public Image[] stars;
    public Text levelText;
    public Text highScoreText;
    public Text TotalCoinsText;

    void Start()
    {
        LifeSystem = FindObjectOfType<lifeSystem>();
        levelButton = FindObjectOfType<LevelButton>();
    }

    void OnEnable()
    {
        // Looked up on every enable rather than in Start, because OnEnable runs before Start the
        // first time the panel is activated.
        gameData = FindObjectOfType<GameData>();
        ShowLevel();
        LoadData();
        SetText();
        ActivateStars();
    }

    void OnDisable()
    {
        // Hides only the first starsActive images, the same ones ActivateStars turned on.
        for (int i = 0; i < starsActive; i++)
        {
            stars[i].enabled = false;
        }
    }

    void LoadData()
    {
        if(gameData != null)
        {
            // level is 1-based, so level 3 reads index 2.
            starsActive = gameData.saveData.stars[level - 1];
            highScore = gameData.saveData.highScores[level - 1];
            totalCoins = gameData.saveData.totalCoins[level - 1];
        }
    }

    void SetText()
    {
        // Shows remaining gems over the total: with 5 to collect and 2 collected it reads "x 3/5".
        highScoreText.text = "x "+(gameData.saveData.gemsToCollect[level - 1] - gameData.saveData.gemsCollected[level - 1]) +"/"+ gameData.saveData.gemsToCollect[level - 1];
        TotalCoinsText.text = "x "+totalCoins.ToString();

    }

    void ActivateStars()
    {
        for (int i = 0; i < starsActive; i++)
        {
            stars[i].enabled = true;
        }
    }

    public void Cancel()
    {
        gameObject.SetActive(false);
    }

    private void ShowLevel()
    {
        levelText.text = "level " + level.ToString();
    }

    public void Play()
    {
        if(LifeSystem.UseLife() == 1)
        {
            // For example, level 4 loads the scene "Level4".
            levelToLoad = "Level" + level.ToString();
            Fader.FadeTo(levelToLoad);
        }
        else
        {
            levelButton.confirmPanel.SetActive(false);
            LifeSystem.NoLivePanel.SetActive(true);
            
        }
    }


}
