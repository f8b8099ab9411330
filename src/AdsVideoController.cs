/*
 * Plays rewarded video ads and runs a stored callback once the player earns the reward.
 * PlayVideoAds saves the callback and asks Unity Ads for the rewarded placement; HandleShowResult
 * records the time in AdTimer and runs the callback only for Finished. AppLovin events arrive
 * through onAppLovinEventReceived: an approved reward sets HideAdFlag, and the later hidden event
 * runs the callback only if that flag is set. Each PlayVideoAds call replaces the earlier
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class AdsVideoController : MonoBehaviour
{
    public static AdsVideoController Instance { get; private set; }
    private Action _callback;
    private bool HideAdFlag;

    private void Awake()
    {
        Instance = gameObject.GetComponent<AdsVideoController>();
        // AppLovin sends its events to this object by name, to onAppLovinEventReceived.
        AppLovin.SetUnityAdListener(gameObject.name);
        Debug.Log("Unity Ads initialized: " + Advertisement.isInitialized);
        Debug.Log("Unity Ads is supported: " + Advertisement.isSupported);
        Debug.Log("Unity Ads test mode enabled: " + Advertisement.testMode);
    }

    public void PlayVideoAds(Action callback)
    {
        Debug.Log("PlayVideoAds");
        _callback = callback;
        ShowRewardedAd();
    }

    public void ShowRewardedAd()
    {
        Debug.Log("ShowVideo");
        // When the placement isn't ready, nothing is shown and the callback never runs.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        Debug.Log($"Handle result {result}");
        // The time is recorded for every result, skipped and failed ones included.
        AdTimer.LastAdTime = Time.time;
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                _callback();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    private void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
            HideAdFlag = true;
        else if (!ev.Contains("LOADEDREWARDED") && !ev.Contains("LOADREWARDEDFAILED") && ev.Contains("HIDDENREWARDED"))
        {
            AudioEffectsController.Instance.OffMusic();
            // The flag is cleared before the callback, so one approval pays out on only one hide
            // event.
            if (HideAdFlag)
            {
                HideAdFlag = false;
                _callback();
            }
            AudioEffectsController.Instance.OnMusic();
            // Requests the next rewarded ad after each hide.
            AppLovin.LoadRewardedInterstitial();
        }
    }
}
