/*
 * Wraps the Heyzap ad SDK in one persistent MonoBehaviour that starts the SDK, prefetches ads
 * after a delay, and shows interstitials, rewarded videos or a bottom banner. Awake stores the
 * component in the static field and keeps it across scene loads, so callers reach it through
 * AdsAPI.Instance. PauseMenuAD and GameOverAD count calls down and show an interstitial only every
 * few calls.
 */
using System;
using UnityEngine;
using Heyzap;

public class AdsAPI : MonoBehaviour {
    public string heyZapID = "";
    public bool showTestMenu;
    public bool rewardedVideoAds;
    public static AdsAPI instance;
    private HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
    {
        if (adState.Equals("show"))
        {
         
        }
        if (adState.Equals("hide"))
        {
         
        }
        if (adState.Equals("click"))
        {
          

        }
        if (adState.Equals("failed"))
        {
        }
        if (adState.Equals("available"))
        {
         
        }
        if (adState.Equals("fetch_failed"))
        {
        }
        //激励视频成功播放
        if (adState.Equals("incentivized_result_complete"))
        {
              

        }
        if (adState.Equals("incentivized_result_incomplete"))
        {
        }
    };
    private static HZIncentivizedAd.AdDisplayListener ah;

    /// <summary>
    /// Pause calls left before the next interstitial: starting at 2 and reset to 2, every second
    /// call shows one.
    /// </summary>
    private int pauseNum = 2;
    /// <summary>
    /// Starts at 1, so the first game over shows an interstitial.
    /// </summary>
    private int gameOverNum = 1;

    public static AdsAPI Instance{
        get{ return instance; }
    }

    void Awake(){
        // Each Awake overwrites this, so the last instance to wake is the one Instance returns.
        instance = this;
        // Keeps the screen on while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(this);
    }

    void Start(){
        gameObject.name = "AdsManager";

        HeyzapAds.Start (heyZapID, HeyzapAds.FLAG_NO_OPTIONS);
        // The SDK is started first, and the fetch is deferred 3 seconds by name through Invoke.
        Invoke ("HeyZapCacheInterstitial", 3f);

        if (rewardedVideoAds) {
            Invoke ("HeyZapCacheIncentivizedVideo", 5);
            HZIncentivizedAd.SetDisplayListener (listener);
		}
    }

    public void HeyZapShowInterstitial(){
        HZInterstitialAd.Show ();
    }

    public void HeyZapCacheInterstitial(){
        HZInterstitialAd.Fetch ();
    }

    //激励视频
    public void HeyZapShowIncentivizedVideo()
    {

        // With no network the call returns without showing or fetching anything.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();

        }
        else
        {
            return;
        }
    }
    public void HeyZapCacheIncentivizedVideo()
    {
        HZIncentivizedAd.Fetch();
    }
    public void HeyZapShowBanner()
    {
        HZBannerShowOptions bannerOption = new HZBannerShowOptions();
        bannerOption.Position = "bottom";
        HZBannerAd.ShowWithOptions(bannerOption);
    }
    public void HeyZapHideBanner()
    {
        HZBannerAd.Hide();
    }
    void Update()
    {

    }
    public void PauseMenuAD()
    {
        pauseNum -= 1;
        if (pauseNum <= 0)
        {
            HeyZapShowInterstitial();
            pauseNum = 2;
        }
    }
    public void GameOverAD()
    {
        gameOverNum -= 1;
        if (gameOverNum <= 0)
        {
            HeyZapShowInterstitial();
            // The integer Range excludes its upper bound, so the next interstitial comes after 1
            // or 2 game overs.
            gameOverNum = UnityEngine.Random.Range(1, 3);
        }
    }
    void OnGUI() {

        if (showTestMenu) {

            // This changes the shared skin's button style for all buttons drawn afterwards.
            GUI.skin.button.fontSize = 55;

            if (GUI.Button (new Rect (20, 240, 400, 100), "Show Mediation")) {
                HeyzapAds.ShowMediationTestSuite ();
            }

            if (GUI.Button (new Rect (20, 350, 400, 100), "Show Interstitial")) {
                HZInterstitialAd.Show ();
            }

        }
    }
}
