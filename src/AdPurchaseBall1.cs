/*
 * Runs the rewarded-ad flow for a shop screen. A button handler first sets a pending-reward flag.
 * Then showAd or showShopAd checks the connection and the daily limits before playing an ad, and
 * OnUnityAdsDidFinish grants whatever flags are set. Ball progress, the daily counters and the
 * per-reward claimed flags are all kept in PlayerPrefs, so they survive restarts. GetInternetDate
 * clears the daily values when the server date changes. If a flag is not set before the ad
 * finishes, the finished ad grants nothing, and coin and gem labels refresh on the next Update
 * after a shop reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Networking;
   

/// <summary>
/// Gets ad callbacks only after Init sees a connection and adds it as listener; CancelLoad removes
/// it again.
/// </summary>
public class AdPurchaseBall1 : MonoBehaviour, IUnityAdsListener
{
    /// <summary>
    /// Set true only inside Init's connection callback and cleared by CancelLoad, so the show
    /// methods re-run Init after a cancel.
    /// </summary>
    private bool initialized;
    AudioManager audioManager;
    private LoadingText loadingText;
    string placement = "rewardedVideo";

    public GameObject ErrorPanel;
    /// <summary>
    /// Finished ads needed to unlock ball 1; the other balls compare against the literals 25, 50
    /// and 60 instead.
    /// </summary>
    private int Ball1AdCount = 25;
    /*
     * Ball Ads
     */
    private int Ball1Ad = 0;  
    /// <summary>
    /// Ball2Ad to Ball4Ad, like Ball1Ad, mirror the PlayerPrefs "BallNAd" progress; they are loaded
    /// in Start and raised by one per finished ad.
    /// </summary>
    private int Ball2Ad = 0;
    private int Ball3Ad = 0;
    private int Ball4Ad = 0;
    /// <summary>
    /// Scratch copy of "BallUsedAds", read, incremented and written back inside
    /// OnUnityAdsDidFinish.
    /// </summary>
    private int BallDailyAd = 0;
    
    public Text  Ball1Text;
    public Text Ball2Text;
    public Text Ball3Text;
    public Text Ball4Text;


    public Text coins;
    public Text gems;
    public GameObject loadPanel;

    private PlayerMenu playerMenu;

    /// <summary>
    /// Pending-reward flags. OnUnityAdsDidFinish checks each independently and clears the ones it
    /// serves, so if several are set, one finished ad grants all of them.
    /// </summary>
    private bool ballButton1 = false;
    private bool ballButton2 = false;
    private bool ballButton3 = false;
    private bool ballButton4 = false;
    
    private bool shopButton1 = false;
    private bool shopButton2 = false;
    private bool shopButton3 = false;
    private bool shopButton4 = false;
    private bool shopButton5 = false;

    /// <summary>
    /// Covers shown over a shop reward once it has been claimed, driven by the "Ad1" to "Ad5" keys.
    /// </summary>
    public GameObject fakeButton1;
    public GameObject fakeButton2;
    public GameObject fakeButton3;
    public GameObject fakeButton4;
    public GameObject fakeButton5;
    /// <summary>
    /// Set by the ad callback and consumed by Update, which refreshes the coin and gem labels once.
    /// </summary>
    private bool PurchaseMade = false;
    /// <summary>
    /// Server date as "yyyy-MM-dd", filled in by GetInternetDate.
    /// </summary>
    private String currentDate;

    public GameObject ballPurchasePanel;
    public GameObject coinPurchasePanel;
    public GameObject gemPurchasePanel;

    /// <summary>
    /// Shown at start; StoreMenu hides it only when the connection check succeeds.
    /// </summary>
    public GameObject fakeStore;
    
        
    void Start()
    {
        // The listener is dropped here and added back only by Init's successful connection check.
        Advertisement.RemoveListener(this);
        fakeStore.SetActive(true);
        loadingText = FindObjectOfType<LoadingText>();
        playerMenu = FindObjectOfType<PlayerMenu>();
        loadPanel.SetActive(false);
        // The date check finishes later than the code below. The covers are first set from the
        // stored flags, and the coroutine then hides them all if the day has changed.
        StartCoroutine(GetInternetDate());
        Advertisement.RemoveListener(this);
        // The ball-only daily cap is rewritten as 25 on every start, so showAd always compares
        // against 25.
        PlayerPrefs.SetInt("BallDailyAds", 25);
        // Labels show progress over the unlock target; for example, a stored Ball3Ad of 7 reads
        // "7/50". Missing keys read as 0, giving "0/25".
        Ball1Text.text = PlayerPrefs.GetInt("Ball1Ad")+"/25";
        Ball2Text.text = PlayerPrefs.GetInt("Ball2Ad")+"/25";
        Ball3Text.text = PlayerPrefs.GetInt("Ball3Ad")+"/50";
        Ball4Text.text = PlayerPrefs.GetInt("Ball4Ad")+"/60";
        Ball1Ad = PlayerPrefs.GetInt("Ball1Ad");
        Ball2Ad = PlayerPrefs.GetInt("Ball2Ad");
        Ball3Ad = PlayerPrefs.GetInt("Ball3Ad");
        Ball4Ad = PlayerPrefs.GetInt("Ball4Ad");

        // Each cover shows when its flag is 1 and hides when it is 0. Ad1 and Ad2 test for 0 and
        // the rest test for 1, which agree for the values the code writes.
        if (PlayerPrefs.GetInt("Ad1")==0)
        {
            fakeButton1.SetActive(false);
        }

        else
        {
            fakeButton1.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Ad2")==0)
        {
            fakeButton2.SetActive(false);

        }

        else
        {
            fakeButton2.SetActive(true);

        }

        if (PlayerPrefs.GetInt("Ad3")==1)
        {
            fakeButton3.SetActive(true);
        }

        else
        {
            fakeButton3.SetActive(false);

        }

        if (PlayerPrefs.GetInt("Ad4")==1)
        {
            fakeButton4.SetActive(true);
        }
        else
        {
            fakeButton4.SetActive(false);

        }

        if (PlayerPrefs.GetInt("Ad5")==1)
        {
            fakeButton5.SetActive(true);

        }

        else
        {
            fakeButton5.SetActive(false);

        }
        
        Init();
        // Found after Init; Init's callback never uses it, but the show methods and the ad
        // callback do.
        audioManager = FindObjectOfType<AudioManager>();

    }

    void Update()
    {
        // The ad callback only sets the flag, and the labels are refreshed here.
        if (PurchaseMade)
        {
            UpdateCoins();
            UpdateGems();
            PurchaseMade = false;
        }
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    /// <summary>
    /// Ball rewards need two checks to pass: "BallUsedAds" must be below "BallDailyAds" (25), and
    /// the shared "DailyUsedAd" must be below 25. With 24 and 10 the ad plays; afterwards the
    /// counts are 25 and 11, so the next call shows ErrorPanel.
    /// </summary>
    public void showAd()
    {
        // Init runs its own connection check as a separate coroutine, so initialized is not yet
        // true when the check below starts.
        if (!initialized)
        {
            Init();
        }
        StartCoroutine(CheckInternetConnection((isConnected) => {
        if (isConnected) {
            Debug.Log(PlayerPrefs.GetInt("DailyUsedAd"));
            Debug.Log(PlayerPrefs.GetInt("BallUsedAds"));
            if (PlayerPrefs.GetInt("BallUsedAds")< PlayerPrefs.GetInt("BallDailyAds") && PlayerPrefs.GetInt("DailyUsedAd")<25)
            {
                loadPanel.SetActive(true);
                // The theme is paused while the ad plays and resumed in OnUnityAdsDidFinish for
                // finished, failed or skipped results.
                Advertisement.Show(placement);
                audioManager.PauseTheme();
            }
            else{
                ErrorPanel.SetActive(true);
            }
        } else {
            ErrorPanel.SetActive(true);
        }
        }));
    }
    /// <summary>
    /// Shop rewards are gated only by the shared "DailyUsedAd" count, not the ball-only one, and
    /// also start the LoadText animation.
    /// </summary>
    public void showShopAd()
    {
        if (!initialized)
        {
            Init();
        }
        StartCoroutine(CheckInternetConnection((isConnected) => {
            if (isConnected) {
                
                Debug.Log(PlayerPrefs.GetInt("DailyUsedAd"));
                if (PlayerPrefs.GetInt("DailyUsedAd")<25)
                {
                    loadPanel.SetActive(true);
                    loadingText.StartCoroutine("LoadText");
                    Advertisement.Show(placement);
                    audioManager.PauseTheme();
                }
                else{
                    ErrorPanel.SetActive(true);
                }
            } else {
                ErrorPanel.SetActive(true);
            }
        }));
        
    }
    
   

    //IUNITYADVERTISMENTSLISTENERS REGION
    #region 
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        // Define conditional logic for each ad completion status:
        if (showResult == ShowResult.Finished)
        {
            // On a finished ad, every pending flag is handled in turn, and each adds one to
            // "DailyUsedAd".
            loadPanel.SetActive(false);
            if (ballButton1)
            {
                // Ball 1 progress is incremented, stored and relabelled. Going from 24 to 25 hides
                // BuyButtons[6], shows the purchase panel and deletes the key, so the stored count
                // reads 0 again.
                Ball1Ad++;
                PlayerPrefs.SetInt("Ball1Ad", Ball1Ad);
                Ball1Text.text = PlayerPrefs.GetInt("Ball1Ad")+"/25";
                if (Ball1Ad==Ball1AdCount)
                {
                    playerMenu.BuyButtons[6].SetActive(false);
                    ballPurchasePanel.SetActive(true);
                    // Only the stored key is cleared; the Ball1Ad field keeps its value until
                    // Start reloads it.
                    PlayerPrefs.DeleteKey("Ball1Ad");
                }
                ballButton1 = false;
                // Ball rewards also raise the ball-only daily count, which showAd checks against
                // "BallDailyAds".
                BallDailyAd = PlayerPrefs.GetInt("BallUsedAds");
                Debug.Log(BallDailyAd);
                BallDailyAd++;
                PlayerPrefs.SetInt("BallUsedAds",BallDailyAd);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);
                Debug.Log(PlayerPrefs.GetInt("BallUsedAds"));
            }
            if (ballButton2)
            {
                Ball2Ad++;
                PlayerPrefs.SetInt("Ball2Ad", Ball2Ad);
                Ball2Text.text = PlayerPrefs.GetInt("Ball2Ad")+"/25";
                // Ball 2 uses the literal 25 and BuyButtons[7]; ball 3 uses 50 with [8], and ball
                // 4 uses 60 with [9].
                if (Ball2Ad==25)
                {
                    playerMenu.BuyButtons[7].SetActive(false);
                    ballPurchasePanel.SetActive(true);
                    PlayerPrefs.DeleteKey("Ball2Ad");
                }
                ballButton2 = false;
                BallDailyAd = PlayerPrefs.GetInt("BallUsedAds");
                Debug.Log(BallDailyAd);
                BallDailyAd++;
                PlayerPrefs.SetInt("BallUsedAds",BallDailyAd);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);
                Debug.Log(PlayerPrefs.GetInt("BallUsedAds"));
            }
            if (ballButton3)
            {
                Ball3Ad++;
                PlayerPrefs.SetInt("Ball3Ad", Ball3Ad);
                Ball3Text.text = PlayerPrefs.GetInt("Ball3Ad")+"/50";
                if (Ball3Ad==50)
                {
                    playerMenu.BuyButtons[8].SetActive(false);
                    ballPurchasePanel.SetActive(true);
                    PlayerPrefs.DeleteKey("Ball3Ad");
                }
                ballButton3 = false;
                BallDailyAd = PlayerPrefs.GetInt("BallUsedAds");
                Debug.Log(BallDailyAd);
                BallDailyAd++;
                PlayerPrefs.SetInt("BallUsedAds",BallDailyAd);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);
                Debug.Log(PlayerPrefs.GetInt("BallUsedAds"));
            }
            if (ballButton4)
            {
                Ball4Ad++;
                PlayerPrefs.SetInt("Ball4Ad", Ball4Ad);
                Ball4Text.text = PlayerPrefs.GetInt("Ball4Ad")+"/60";
                if (Ball4Ad==60)
                {
                    playerMenu.BuyButtons[9].SetActive(false);
                    ballPurchasePanel.SetActive(true);
                    PlayerPrefs.DeleteKey("Ball4Ad");
                }
                ballButton4 = false;
                BallDailyAd = PlayerPrefs.GetInt("BallUsedAds");
                Debug.Log(BallDailyAd);
                BallDailyAd++;
                PlayerPrefs.SetInt("BallUsedAds",BallDailyAd);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);
                Debug.Log(PlayerPrefs.GetInt("BallUsedAds"));
            }


            // Shop rewards 1 to 3 give 15 coins and 4 and 5 give 2 gems. Setting the "AdN" flag
            // and showing the cover marks the reward claimed until GetInternetDate's daily reset.
            if (shopButton1)
            {
                MainData.mainData.GetSave.totalCoins += 15;
                shopButton1 = false;
                fakeButton1.SetActive(true);
                coinPurchasePanel.SetActive(true);
                PlayerPrefs.SetInt("Ad1",1);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);

                PurchaseMade = true;
                
            }
            if (shopButton2)
            {
                MainData.mainData.GetSave.totalCoins += 15;
                shopButton2 = false;
                fakeButton2.SetActive(true);
                coinPurchasePanel.SetActive(true);
                PlayerPrefs.SetInt("Ad2",1);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);

                PurchaseMade = true;
            }
            if (shopButton3)
            {
                MainData.mainData.GetSave.totalCoins += 15;
                shopButton3 = false;
                fakeButton3.SetActive(true);
                coinPurchasePanel.SetActive(true);
                PlayerPrefs.SetInt("Ad3",1);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);
                PurchaseMade = true;
            }
            if (shopButton4)
            {
                MainData.mainData.GetSave.gems += 2;
                shopButton4 = false;
                fakeButton4.SetActive(true);
                gemPurchasePanel.SetActive(true);
                PlayerPrefs.SetInt("Ad4",1);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);
                PurchaseMade = true;
            }
            if (shopButton5)
            {
                MainData.mainData.GetSave.gems += 2;
                shopButton5 = false;
                fakeButton5.SetActive(true);
                gemPurchasePanel.SetActive(true);
                PlayerPrefs.SetInt("Ad5",1);
                PlayerPrefs.SetInt("DailyUsedAd",PlayerPrefs.GetInt("DailyUsedAd")+1);
                PurchaseMade = true;
            }

            // The theme resumes after every finished ad, whether or not any flag was set.
            audioManager.PlayTheme();
        }
        else if (showResult == ShowResult.Failed || showResult == ShowResult.Skipped)
        {
            // No reward is granted and pending flags stay set. Unless Cancel or CancelLoad runs,
            // the next finished ad still grants them.
            loadPanel.SetActive(false);
            ErrorPanel.SetActive(true);
            audioManager.PlayTheme();
        }
    }
    #endregion
    /// <summary>
    /// These callbacks are left empty and exist only to satisfy IUnityAdsListener.
    /// </summary>
    public void OnUnityAdsDidStart(string placementId)
    {

    }
    public void OnUnityAdsReady(string placementId)
    {
    }

    public void OnUnityAdsDidError(string message)
    {
    }

    //CHECK INTERNET CONNECTION
    IEnumerator CheckInternetConnection(Action<bool> action)
    {
        using UnityWebRequest request = new UnityWebRequest("http://google.com");
        yield return request.SendWebRequest();
        // Any request error counts as offline. The callback runs after the request completes,
        // inside this coroutine.
        if(request.error != null) {
            action(false);
        } else {
            action (true);
        }
    }
    
    //ButtonPressed

    //Ball1
    public void BallButton1()
    {
        ballButton1 = true;
    }
    //Ball2
    public void BallButton2()
    {
        ballButton2 = true;
    }
    
    //Ball3
    public void BallButton3()
    {
        ballButton3 = true;
    }
    
    //Ball4
    public void BallButton4()
    {
        ballButton4 = true;
    }

    public void ShopButton1()
    {
        shopButton1 = true;
    }
    public void ShopButton2()
    {
        shopButton2 = true;
    }
    
    public void ShopButton3()
    {
        shopButton3 = true;
    }
    
    public void ShopButton4()
    {
        shopButton4 = true;
    }
    public void ShopButton5()
    {
        shopButton5 = true;
    }
    /// <summary>
    /// The coin count is shown after a leading space, as is the gem count.
    /// </summary>
    private void UpdateCoins() {
        coins.text =" " + MainData.mainData.GetSave.totalCoins;
    }
    public void UpdateGems()
    {
        gems.text =" " +  MainData.mainData.GetSave.gems;
    }

    /// <summary>
    /// The store cover is hidden only on a confirmed connection and stays shown otherwise.
    /// </summary>
    public void StoreMenu()
    {
        StartCoroutine(CheckInternetConnection((isConnected) => {
            if (isConnected) {
                fakeStore.SetActive(false);
            } else {
                fakeStore.SetActive(true);
            }
        }));
    }
    
    private IEnumerator GetInternetDate()
    {
        using UnityWebRequest request = new UnityWebRequest("http://google.com");
        yield return request.SendWebRequest();
        // Only the calendar day of the response's Date header is kept, so the reset below runs
        // once per new server date.
        DateTime userDate = DateTime.Parse(request.GetResponseHeader("date"));
        currentDate = userDate.ToString("yyyy-MM-dd");
        Debug.Log("CurrentDate:"+currentDate);
        Debug.Log("oldDate:" + PlayerPrefs.GetString("oldDate"));

        // The first time the date differs from the stored one, all daily counters and the Ad1 to
        // Ad5 flags are cleared and their cover buttons hidden.
        if (PlayerPrefs.GetString("oldDate")!=currentDate)
        {
            // The date is stored first, so later starts on the same day skip the reset.
            PlayerPrefs.SetString("oldDate", currentDate);
                
            Debug.Log("oldDate:" + PlayerPrefs.GetString("oldDate"));
            Debug.Log("CurrentDate:"+currentDate);
            
            PlayerPrefs.SetInt("DailyUsedAd",0);
            PlayerPrefs.SetInt("BallUsedAds",0);
            PlayerPrefs.SetInt("Ad1",0);
            PlayerPrefs.SetInt("Ad2",0);
            PlayerPrefs.SetInt("Ad3",0);
            PlayerPrefs.SetInt("Ad4",0);
            PlayerPrefs.SetInt("Ad5",0);
            fakeButton1.SetActive(false);
            fakeButton2.SetActive(false);
            fakeButton3.SetActive(false);
            fakeButton4.SetActive(false);
            fakeButton5.SetActive(false);
        }


    }

    /// <summary>
    /// Clears every pending reward without touching ad or listener state.
    /// </summary>
    public void Cancel()
    {
        ballButton1 = false;
        ballButton2 = false;
        ballButton3 = false;
        ballButton4 = false;
        
        shopButton1 = false;
        shopButton2 = false;
        shopButton3 = false;
        shopButton4 = false;
        shopButton5 = false;
    }

    /// <summary>
    /// Also hides the loading panel, clears initialized and removes the listener.
    /// OnUnityAdsDidFinish then stops reaching this component until Init adds it again.
    /// </summary>
    public void CancelLoad()
    {
        audioManager.ButtonSound();
        loadPanel.SetActive(false);
        ballButton1 = false;
        ballButton2 = false;
        ballButton3 = false;
        ballButton4 = false;
        
        shopButton1 = false;
        shopButton2 = false;
        shopButton3 = false;
        shopButton4 = false;
        shopButton5 = false;
        initialized = false;
        Advertisement.RemoveListener(this);
    }

    /// <summary>
    /// Only after a confirmed connection does it add the listener and initialize with test mode on.
    /// Otherwise it just logs, initialized stays false, and the next show call retries.
    /// </summary>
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
}
