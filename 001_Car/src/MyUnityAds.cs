using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MyUnityAds : MonoBehaviour
{
    [SerializeField] private bool testMode = false;
    [SerializeField] private string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField] private string iosGameId = "YOUR_IOS_GAME_ID";
    [SerializeField] private string androidRewardedId = "rewardedVideoZone";
    [SerializeField] private string iosRewardedId = "rewardedVideo";
    string gameId;
    string rewardedId;
    CoinManager coinManager;
    GoogleAnalyticsScene googleAnalyticsScene;
    public Button freeButton;

    void Start()
    {
        #if UNITY_IOS
        gameId = iosGameId;
        rewardedId = iosRewardedId;
        #elif UNITY_ANDROID
        gameId = androidGameId;
        rewardedId = androidRewardedId;
        #endif

        if (Advertisement.isSupported && !Advertisement.isInitialized) {
            Advertisement.Initialize(gameId, testMode);
        }

        coinManager = GameObject.Find("GameManager").GetComponent<CoinManager>();

    }

    void Update(){
        if(freeButton == null){
            return;
        }
        if(freeButton.IsActive())
            freeButton.interactable = (Advertisement.isInitialized && Advertisement.IsReady(rewardedId));
    }

    public void showRewardedVideo()
    {
        
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady(rewardedId))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(rewardedId, options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                coinManager.AddCoins(10000);
                EventManager.CloseInAppPanel();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
