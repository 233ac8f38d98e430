/*
 * Initializes Unity Ads in Awake and shows an ad through ShowAd only when the placement is ready.
 * When the ad ends, adCallbackHandler records whether it was watched through in GameControl's
 * AdsSettings.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementManager : MonoBehaviour
{
    private AdMobBannerInterstitial adMobInterstitial;
    [SerializeField]
    private string gameId = "YOUR_UNITY_ADS_GAME_ID";
    [SerializeField]
    private string gameIdIos = "YOUR_UNITY_ADS_IOS_GAME_ID";
    public bool TestMode = true;

    void Awake()
    {
        Advertisement.Initialize(gameId, TestMode);
    }

    // Use this for initialization
    void Start()
    {
        adMobInterstitial = GetComponent<AdMobBannerInterstitial>();
    }

    public void ShowAd(string zone = "")
    {
        // An empty zone becomes null before it is passed to IsReady and Show.
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = adCallbackHandler;

        // If no ad is ready, nothing is shown and the callback never runs, so adSkipped keeps its
        // previous value.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    public void adCallbackHandler(ShowResult result)
    {
        Debug.Log("Show results of UNITY ADS callback handler : " + result);
        // Any result other than Finished, such as Skipped or Failed, marks the ad as skipped.
        GameControl.instance.AdsSettings.adSkipped = !(result == ShowResult.Finished);
    }

    private IEnumerator WaitForAd()
    {
        // Saves the time scale and freezes the game, waits at least one frame and then while an ad
        // is showing, and finally restores the saved scale.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0.0f;
        Debug.Log("Showing unity ads");

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }

    private void stopTimeAndShowAd()
    {
        adMobInterstitial.ShowBanner();
    }

    private void unPauseGame()
    {
        Time.timeScale = 1.0f;
    }
}
