/*
 * Initialises Unity Ads, shows placements and reports results to GameConfigs2018.onVideoRewarded.
 * isUnityrewardednow records whether the current show is the rewardedVideo placement. A finished
 * rewarded ad therefore grants the reward, while a finished ad from any other placement reports
 * nothing. Skipped or failed ads report false for any placement.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Zenritro_UnityAdsManager : MonoBehaviour
{
    public static string UnityAdsID = "";
    public static Zenritro_UnityAdsManager mee;
    /// <summary>
    /// Static flag set before each show and read in the result callback; each new show overwrites
    /// it.
    /// </summary>
    static bool isUnityrewardednow = false;
    void Awake()
    {
        mee = this;
    }
    public static void loadUnityads()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(UnityAdsID, false);
        }
    }
    static void HandleShowResultOfUnityAd(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("UnityAd successfully shown.");
                // Cleared before rewarding, so a repeated Finished result cannot grant twice.
                if (isUnityrewardednow)
                {
                    isUnityrewardednow = false;
                    GameConfigs2018.mee.onVideoRewarded(true);
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                GameConfigs2018.mee.onVideoRewarded(false);
                break;
            case ShowResult.Failed:
                GameConfigs2018.mee.onVideoRewarded(false);
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    public static bool ShowUnityRewardedAd(string locationkey = "rewardedVideo")
    {
        if (mee == null)
        {
            Zenritro_Utils2018.jarToast("Unity Ads Not implemented..!");
            return false;
        }

        if (locationkey == "rewardedVideo")
        {
            isUnityrewardednow = true;
        }
        else
        {
            isUnityrewardednow = false;
        }
        if (Advertisement.IsReady(locationkey))
        {
            var options = new ShowOptions
            {
                resultCallback = HandleShowResultOfUnityAd
            };
            Advertisement.Show(locationkey, options);
            // Only placements other than the rewarded ones record the current time in adshowenAt.
            if (locationkey != "rewarded" && locationkey != "rewardedVideo")
            {
                GameConfigs2018.adshowenAt = Time.time;
            }
            return true;
        }
        else
        {
            return false;
        }
    }
}
