/*
 * Hands out one free gem that refills an hour after it is taken, keeping the count and the start
 * of the refill clock in preferences so that time spent closed or paused still counts. Awake
 * credits the time since the stored GemUpdateTime, Update adds frame time and credits a gem once
 * an hour has passed, and OnApplicationPause adds the time spent in the background. Gem moves the
 * free gem into the saved gem total and restarts the clock, while UpdateTimer and UpdateButton
 * switch the icons and show the time left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class freeGem : MonoBehaviour
{
    private int _gems;
    /// <summary>
    /// maxGem caps the free gems at one, and lifeReplenishTime is the refill period in seconds, one
    /// hour.
    /// </summary>
    private int maxGem=1;
    private float lifeReplenishTime = 3600;
    /// <summary>
    /// Seconds already counted toward the next gem, and less than one period after UpdateLives
    /// runs.
    /// </summary>
    public double timerForLife = 0;
    private System.DateTime timeOfPause;
    public Text timer;
    private PlayerMenu playerMenu;
    private gamecontroller Gamecontroller;
    public GameObject ActiveGem;
    public GameObject NotActive;
    public GameObject Stars;
    public GameObject backGlow;


    void Awake()
    {
        // On a fresh install the refill clock starts now, and the count below defaults to maxGem.
        if (!PlayerPrefs.HasKey("FreeGems"))
        {
            PlayerPrefs.SetString("GemUpdateTime", System.DateTime.Now.ToString());
        }

        gems = PlayerPrefs.GetInt("FreeGems", maxGem );
        if (gems < maxGem)
        {
            // The time since the stored clock start is credited: 5400 seconds gives one gem with
            // 1800 seconds carried over.
            float secondsFromLastTime = (float)(System.DateTime.Now - System.Convert.ToDateTime(PlayerPrefs.GetString("GemUpdateTime"))).TotalSeconds;
            UpdateLives(secondsFromLastTime);
        }


     }

    void Start()
    {
        Stars.SetActive(false);
        UpdateButton();
        UpdateTimer();
        playerMenu = FindObjectOfType<PlayerMenu>();
        GameObject objectWithGamecontrollerTag = GameObject.FindWithTag("GameController");
        if (objectWithGamecontrollerTag != null)
        {
            Gamecontroller = objectWithGamecontrollerTag.GetComponent<gamecontroller>();
        }
        if (Gamecontroller == null)
        {
            Debug.Log("Cannot Find Gamecontroller Script");
        }
    }

    public string showLifeTimeInMinutes()
    {
        // With 1000 seconds counted, 2600 remain and the text reads 43:20.
        float restInSeconds = lifeReplenishTime - (float)timerForLife;


        int minutes = Mathf.FloorToInt(restInSeconds / 60);
        int seconds = Mathf.FloorToInt(restInSeconds % 60);

        string result = minutes + ":" + seconds.ToString("00");
        return result;
    }
    

    public int gems
    {
        get { return _gems; }
        // Every write also sets the FreeGems preference, so the count survives restarts.
        set { _gems = value; PlayerPrefs.SetInt("FreeGems", _gems); }
    }

    void Update()
    {
        if (gems < maxGem)
        {
            timerForLife = timerForLife + Time.deltaTime;
            // Once the counter passes an hour, UpdateLives turns it into a gem and keeps the
            // remainder.
            if (timerForLife > lifeReplenishTime)
            {
                UpdateLives(timerForLife);
            }
        }
    

        UpdateTimer();

        // Escape, which the Android back button also sends, quits the app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
            Debug.Log("Quit");
        }
    }

    void UpdateTimer()
    {
        // When the gem is ready the ready icon shows and the timer text is left as it was.
        // Otherwise the countdown text is refreshed every frame.
        if (gems == maxGem)
        {
            ActiveGem.SetActive(true);
            NotActive.SetActive(false);
            Stars.SetActive(false);
        }
        else
        {
            timer.text =  showLifeTimeInMinutes();
        }


    }
    public void UpdateButton()
    {
        // The icon depends only on whether any gem is left, and the glow is hidden when none is.
        if (gems == 0)
        {
            ActiveGem.SetActive(false);
            NotActive.SetActive(true);
            backGlow.SetActive(false);
        }
        else
        {
            backGlow.SetActive(true);
            ActiveGem.SetActive(true);
            NotActive.SetActive(false);
        }
    }
    void UpdateLives(double timerToAdd)
    {
        if (gems < maxGem)
        {
            // Whole periods become gems and the remainder carries over. 7300 seconds gives 2 gems
            // and 100 seconds, and then the cap trims the count to one and clears the counter.
            int lifeToAdd = Mathf.FloorToInt((float)timerToAdd / lifeReplenishTime);
            timerForLife = (float)timerToAdd % lifeReplenishTime;

            gems += lifeToAdd;

            if (gems > maxGem)
            {
                gems = maxGem;
                timerForLife = 0;
            }

            // The stored start is backdated by the carried seconds, so the next Awake works out
            // the same time left from the clock.
            PlayerPrefs.SetString("GemUpdateTime", System.DateTime.Now.AddSeconds(-timerForLife).ToString());
        }
        else
        {
            // While the gem waits, no time is counted toward the next one.
            timerForLife = 0;
            PlayerPrefs.SetString("GemUpdateTime", System.DateTime.Now.ToString());
        }
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            timeOfPause = System.DateTime.Now;
        }
        else
        {
            // With no recorded pause time, the gap counts as zero.
            if (timeOfPause == default(System.DateTime))
            {
                timeOfPause = System.DateTime.Now;
            }
            // Background seconds are added to the counter and credited at once: 4000 seconds from
            // 0 gives a gem and carries 400 seconds.
            float secondsFromLastFrame = (float)(System.DateTime.Now - timeOfPause).TotalSeconds;
            timerForLife = timerForLife + secondsFromLastFrame;
            UpdateLives(timerForLife);
        }
    }

    public void Gem()
    {
        if (gems > 0)
        {
            gems--;
            // The hour toward the next gem starts now, also for a later start of the app.
            PlayerPrefs.SetString("GemUpdateTime", System.DateTime.Now.ToString());
            // The free gem is added to the main save's gem total, and the menu is told to redraw
            // it.
            MainData.mainData.GetSave.gems++;
            FindObjectOfType<AudioManager>().Play("gemSound");
            Stars.SetActive(true);
            playerMenu.UpdateGems();
            UpdateButton();
            // Wait hides the Stars effect again one second later.
            StartCoroutine(Wait());
        }
        UpdateButton();
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);
        Stars.SetActive(false);
    }
}
