/*
 * Offers a rewarded ad after game over and reports the outcome only through PlayerPrefs. showAd
 * sets "ableToAdSave" to 1 before showing. A finished ad then turns that into "adIsShown" 1 and
 * adds one to the shared "DailyUsedAd" count, which is limited to 25. A failed or skipped ad, no
 * connection, or an exhausted limit writes 0 instead. cancel sends the player to the no-ads
 * game-over panel and drops the ad listener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Networking;

public class AdsManager : MonoBehaviour, IUnityAdsListener
{
    private bool initialized;
    string placement = "rewardedVideo";
    private LoadingText loadingText;
    private player Player;
    private AudioManager audioManager;
    public GameObject loadPanel;
    private ChangeCheckpoint changeCheckpoint;
    private gamecontroller Gamecontroller;
    
    
    // Start is called before the first frame update
    void Start()
    {
        Advertisement.RemoveListener(this);
        loadingText = FindObjectOfType<LoadingText>();
        loadPanel.SetActive(false);
        Init();
        // The name lookup only decides whether the log appears, because changeCheckpoint is
        // overwritten by FindObjectOfType below.
        GameObject checkpointObject = GameObject.Find("changeCheckpoint");
        if (checkpointObject != null)
        {
            changeCheckpoint = checkpointObject.GetComponent<ChangeCheckpoint>();
        }

        if (checkpointObject == null)
        {
            Debug.Log("Cannot Find checkpoint Script");
        }

        changeCheckpoint = FindObjectOfType<ChangeCheckpoint>();
        Player = FindObjectOfType<player>();
        Gamecontroller = FindObjectOfType<gamecontroller>();
        audioManager = FindObjectOfType<AudioManager>();

    }
    /// <summary>
    /// The game-over panel is hidden first. The ad then plays only with a connection and fewer than
    /// 25 ads used today.
    /// </summary>
    public void showAd()
    {
        Gamecontroller.GOverPanel.SetActive(false);
        if (!initialized)
        {
            Init();
        }
        
        StartCoroutine(CheckInternetConnection((isConnected) => {
        if (isConnected) {
            if (PlayerPrefs.GetInt("DailyUsedAd")<25)
            {
                // The player's CountText coroutine stops while the ad plays; cancel starts
                // CountText1 instead.
                Player.StopCoroutine("CountText");
                loadPanel.SetActive(true);
                loadingText.StartCoroutine("LoadText");
                Advertisement.Show(placement);
                audioManager.PauseTheme();
                // Marks the ad as started here, so only it can count in OnUnityAdsDidFinish.
                PlayerPrefs.SetInt("ableToAdSave", 1);
            }
            else
            {
                PlayerPrefs.SetInt("adIsShown", 0);
            }
        } else {
            PlayerPrefs.SetInt("adIsShown", 0);
        }
        }));
    }
    
    
    

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        //Define conditional logic for each ad completion status:

        if (showResult == ShowResult.Finished)
        {
            // The marker is cleared after counting, so a repeated callback cannot add twice. The
            // loading panel and theme are restored only inside this branch.
            if (PlayerPrefs.GetInt("ableToAdSave")==1) {
                loadPanel.SetActive(false);
                audioManager.PlayTheme();
                
                
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);
                Debug.Log(PlayerPrefs.GetInt("DailyUsedAd"));
                PlayerPrefs.SetInt("ableToAdSave", 0);
                PlayerPrefs.SetInt("adIsShown", 1);
            }
            
        }
        
        else if (showResult == ShowResult.Failed || showResult == ShowResult.Skipped)
        {
            // A failure or skip clears both markers, so the ad neither counts nor reports as
            // shown.
            loadPanel.SetActive(false);
            PlayerPrefs.SetInt("adIsShown", 0);
            PlayerPrefs.SetInt("ableToAdSave", 0);
            audioManager.PlayTheme();
        }
    }
    
    
    public void OnUnityAdsDidStart(string placementId)
    {
        
    }
    public void OnUnityAdsReady(string placementId)
    {
        
    }
    public void OnUnityAdsDidError(string message)
    {
        
    }

    IEnumerator CheckInternetConnection(System.Action<bool> action)
    {
        using UnityWebRequest request = new UnityWebRequest("http://google.com");
        yield return request.SendWebRequest();
        if(request.error != null) {
            action(false);
        } else {
            action (true);
        }
    }

    
    
    
    //Init Advertismernts'
    private void Init()
    {
        StartCoroutine(CheckInternetConnection((isConnected) => {
            if (isConnected) {
                Advertisement.AddListener(this);
                Advertisement.Initialize("YOUR_GAME_ID", true);
                initialized = true;
            } else {
                Debug.Log("I'm here");
            }
    
        }));
        
        
    }


    /// <summary>
    /// Clears initialized and removes the listener, so the next showAd initializes again.
    /// </summary>
    public void cancel()
    {
        audioManager.ButtonSound();
        loadPanel.SetActive(false);
        Gamecontroller.GameOverWithoutAds.SetActive(true);
        Player.StartCoroutine("CountText1");
        // The listener goes, so the next showAd initializes again.
        initialized = false;
        Advertisement.RemoveListener(this);
    }


    
}
