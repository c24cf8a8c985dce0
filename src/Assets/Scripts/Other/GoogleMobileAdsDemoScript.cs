using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public Options options;
    private RewardBasedVideoAd rewardBasedVideo;
    private InterstitialAd interstitial;
    private float timetoads, tic;
    public int noads = 0;
    public Button button,button2,getreward;
    public void Start()
    {
        

        // Get singleton reward based video ad reference.
#if UNITY_ANDROID
        string appId = "ca-app-pub-0000000000000000~0000000000";
#elif UNITY_IPHONE
        string appId = "ca-app-pub-3940256099942544~1458002511";
#else
        string appId = "unexpected_platform";
#endif

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        tic = 1;
        timetoads = UnityEngine.Random.Range(180, 300);//3-5 минут
        RequestRewardedVideo();
        RequestInterstitial();

        if (button)
        {
            button.onClick.AddListener(OpenMessage);
        }

        if (button2)
        {
            button2.onClick.AddListener(OpenMessage);
        }

        if (getreward)
        {
            getreward.onClick.AddListener(ShowRevard);
        }
    }

    private void Update()
    {
        if (noads == 0)
        {
            timetoads -= Time.unscaledDeltaTime;
            if (timetoads <= 0)
            {

                ShowVideo();
                timetoads = UnityEngine.Random.Range(180, 300);
            }
        }
        tic -= Time.unscaledDeltaTime;
        if (tic <= 0)
        {
            tic = 1;
            if (button)
            {
                button.gameObject.SetActive(rewardBasedVideo.IsLoaded());
            }
            if (button2)
            {
                button2.gameObject.SetActive(rewardBasedVideo.IsLoaded());
            }
        }
    }
    public void ChangeNoAds( int n)
    {
        noads = n;
    }
   
    public void ShowVideoNOReaward()
    {
        if (noads == 0)
        {
            ShowVideo();
        }
    }
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
                .Build();

    }
    private void RequestRewardedVideo()
    {
#if UNITY_ANDROID
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
#elif UNITY_IPHONE
        string adUnitId = "ca-app-pub-3940256099942544/1712485313";
#else
        string adUnitId = "unexpected_platform";
#endif

        rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
    }

    public void OpenMessage()
    {
        options.OpenMessage(8);
    }
    private void RequestInterstitial()
    {
        string adUnitId;
        adUnitId = "ca-app-pub-0000000000000000/1111111111";
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(this.CreateAdRequest());
    }

    public void ShowRevard()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            button.gameObject.SetActive(false);
            button2.gameObject.SetActive(false);
        }
    }

    public void ShowVideo()
    {
        if(interstitial.IsLoaded() && noads == 0) { interstitial.Show(); }
    }

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
        RequestRewardedVideo();
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        RequestRewardedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        int amount = (int)args.Amount;
        if (PlayerPrefs.HasKey("X2"))
        {
            int x2 = PlayerPrefs.GetInt("X2");
            if (x2 == 1)
            {
                amount = amount * 2;
            }
        }
        Camera.main.GetComponent<Player>().CheckMoneyChange(amount);
        MonoBehaviour.print(
                "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
    #region Interstitial callback handlers


    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: "
                             + args.Message);
        RequestInterstitial();
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");

    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}
