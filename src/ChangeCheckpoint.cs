/*
 * Holds a respawn position and revives the player from game over, paid for with gems or by
 * watching an ad. Start takes the player's starting position as the first respawn point, and the
 * player entering this object's trigger moves it to spawnPoint. GemSave charges a doubling gem
 * price over successive revives, counted in savecount, while AdSave waits for the ad result
 * through PlayerPrefs. Both paths put the player at respawn, clear the controller's gameover flag,
 * hide the game-over panel and bring back the pause and tap buttons.
 */
using System.Collections;
using UnityEngine;

public class ChangeCheckpoint : MonoBehaviour
{
    MainData mainData;
    public GameObject spawnPoint;
    private GameObject Player;
    public Vector3 respawn;
    gamecontroller Gamecontroller;
    player PLAYER;

    public int savecount;
    public bool isAdSave;

    private AdsManager adsManager;

    int gems;

    // Start is called before the first frame update
    void Start()
    {
        // Reset to 0 on every start; only SaveMeAfterAd sets it back to 1.
        PlayerPrefs.SetInt("isAdSave", 0);
        Gamecontroller = FindObjectOfType<gamecontroller>();
        Player = GameObject.FindWithTag("Player");
        PLAYER = FindObjectOfType<player>();
        adsManager = FindObjectOfType<AdsManager>();
        // Needs an object tagged "Player" in the scene; until the player touches this trigger,
        // respawn stays at this starting position.
        respawn = Player.transform.position;
        mainData = FindObjectOfType<MainData>();
        isAdSave = false;
        // Must come after mainData is found, because LoadData reads mainData.GetSave.
        LoadData();
    }



    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Each entry overwrites respawn, so the last trigger touched wins.
            respawn = spawnPoint.transform.position;
        }
    }

    public void LoadData()
    {
        // GemSave refreshes this cached copy before every check, since its own deductions go to
        // mainData.GetSave.gems, not to this field.
        gems = mainData.GetSave.gems;
    }

    public void GemSave()
    {
        LoadData();
        // savecount steps 0, 1, 2, 3 while the price doubles: 1 gem, then 2, then 4. With 3 gems
        // the first revive leaves 2, the second leaves 0, and a third call finds 0 < 4 and opens
        // the insufficient-gems panel.
        if (savecount == 0 && gems >= 1)
        {
            SaveMe();
            mainData.GetSave.gems = mainData.GetSave.gems - 1;
            savecount = 1;
            // The labels show the price of the next revive, so after paying 1 gem they read "x 2".
            Gamecontroller.GemToUse.text = "x 2";
            Gamecontroller.GemToUse1.text = "x 2";
        }

        else if (savecount == 1 && gems >= 2)
        {
            SaveMe();
            mainData.GetSave.gems = mainData.GetSave.gems - 2;
            savecount = 2;
            Gamecontroller.GemToUse.text = "x 4";
            Gamecontroller.GemToUse1.text = "x 4";
        }

        else if (savecount == 2 && gems >= 4)
        {
            SaveMe();
            mainData.GetSave.gems = mainData.GetSave.gems - 4;
            savecount = 3;
        }

        else 
        {
            // Reached when gems are short and also whenever savecount is already 3, so every call
            // after a third gem revive ends here.
            Gamecontroller.GOverPanel.SetActive(false);
            Gamecontroller.GameOverWithoutAds.SetActive(false);
            Gamecontroller.InsufficientGemsPanel.SetActive(true);
        }
    }

    public void AdSave()
    {
        // Only this ad's result decides the revive, so the flag an earlier ad left is cleared.
        PlayerPrefs.DeleteKey("adIsShown");
        adsManager.showAd();
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed before the flag appears.
        StartCoroutine(AdResult());

        // The revive waits for the "adIsShown" flag that the ads code sets once the ad has
        // finished, failed or been refused; when it is 1, SaveMeAfterAd runs two seconds later.
        IEnumerator AdResult()
        {
            // Polls once per frame; if the flag is never written, it keeps waiting.
            while (!PlayerPrefs.HasKey("adIsShown"))
            {
                yield return null;
            }
            if(PlayerPrefs.GetInt("adIsShown") == 1)
            {
                // Invoke finds the method by its name string, so this string must change along
                // with any rename of SaveMeAfterAd.
                Invoke("SaveMeAfterAd", 2f);
            }
            else
            {
                // Any stored value other than 1 counts as a failed ad.
                Gamecontroller.GOverPanel.SetActive(false);
                Gamecontroller.AdErrorPanel.SetActive(true);
            }
        }
        
    }

    void SaveMeAfterAd()
    {
        Player.transform.position = respawn;
        Gamecontroller.gameover = false;
        Gamecontroller.GOverPanel.SetActive(false);
        isAdSave = true;
        Gamecontroller.PauseButton.SetActive(true);
        PLAYER.tapButton.SetActive(true);
        PLAYER.canmove = false;
        PlayerPrefs.SetInt("isAdSave", 1);
        // The flag is set to 0 rather than deleted; AdSave deletes the key before the next ad, so
        // this 0 cannot end the next wait early.
        PlayerPrefs.SetInt("adIsShown", 0);
    }

    public void AdFail()
    {
        Gamecontroller.NoAdPanel.SetActive(false);
        Gamecontroller.GameOverWithoutAds.SetActive(true);
        // Started by name, so SaveMe can stop it by the same name.
        PLAYER.StartCoroutine("CountText1");
    }

    void SaveMe()
    {
        Player.transform.position = respawn;
        Gamecontroller.gameover = false;
        Gamecontroller.GOverPanel.SetActive(false);
        Gamecontroller.GameOverWithoutAds.SetActive(false);
        Gamecontroller.PauseButton.SetActive(true);
        PLAYER.tapButton.SetActive(true);
        // The player goes back with canmove false and the tap button shown.
        PLAYER.canmove = false;
        // StopCoroutine with a string only stops coroutines that were started with the string
        // overload, as in AdFail.
        PLAYER.StopCoroutine("CountText");
        PLAYER.StopCoroutine("CountText1");
        
    }
}
