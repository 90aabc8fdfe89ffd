using UnityEngine;

/// <summary>
/// Lives for starting levels, kept in PlayerPrefs: five at most, and a spent life comes back after
/// half an hour.
/// </summary>
public class lifeSystem : MonoBehaviour
{
    private int maxLives = 5;
    private float lifeReplenishTime = 1800;
    public GameObject NoLivePanel;

    void Awake()
    {
        int lives = PlayerPrefs.GetInt("Lives", maxLives);
        if (lives < maxLives)
        {
            // Catches up on time passed since the saved time, and moves that time on by the lives
            // given, so a partial half hour carries over.
            System.DateTime updateTime = System.Convert.ToDateTime(PlayerPrefs.GetString("LifeUpdateTime"));
            int lifeToAdd = Mathf.FloorToInt((float)(System.DateTime.Now - updateTime).TotalSeconds / lifeReplenishTime);
            lives += lifeToAdd;
            if (lives > maxLives)
            {
                lives = maxLives;
            }
            PlayerPrefs.SetInt("Lives", lives);
            PlayerPrefs.SetString("LifeUpdateTime", updateTime.AddSeconds(lifeToAdd * lifeReplenishTime).ToString());
        }
    }

    /// <summary>
    /// Spends a life and returns 1, or returns 0 when none is left.
    /// </summary>
    public int UseLife()
    {
        int lives = PlayerPrefs.GetInt("Lives", maxLives);
        if (lives == 0)
        {
            return 0;
        }
        // The half hour starts with the first life spent from a full stock.
        if (lives == maxLives)
        {
            PlayerPrefs.SetString("LifeUpdateTime", System.DateTime.Now.ToString());
        }
        PlayerPrefs.SetInt("Lives", lives - 1);
        return 1;
    }
}
