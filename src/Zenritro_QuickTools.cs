/*
 * Hooks scene buttons up to rotating ads and Facebook login. On a menu page the ad call fires
 * automatically at Start. On a level-complete page, each click advances a shared counter that is
 * passed as the level number.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;

public class Zenritro_QuickTools : MonoBehaviour
{

    public AdsPageType thisPageType = AdsPageType.menu;
    /// <summary>
    /// Static, so every instance shares the count and it survives scene loads; only lc pages
    /// increase it.
    /// </summary>
    public static int dummyLevelNumber = 0;
    void Start()
    {
        //--------- automatically trigger button
        if (thisPageType == AdsPageType.menu)
        {
            onClickThis();
        }
    }
    public void onClickThis()
    {
        GameConfigs2018.mee.showRotationAds(dummyLevelNumber, thisPageType, false);
        if (thisPageType == AdsPageType.lc)
        {
            dummyLevelNumber++;
        }
    }
    public void FBLogindummy()
    {
        FB.LogInWithReadPermissions(null, null);
    }
    public void FBLogin()
    {
        Debug.Log("--- loginToFB=" + loginToFB);
        // When the SDK is not initialised, this only sets loginToFB and shows a toast; no login is
        // attempted.
        if (!FB.IsInitialized)
        {
            loginToFB = true;
            Debug.LogError("------------------- FB Init call");
            Zenritro_Utils2018.jarToast("Facebook not initialized");
        }
        else
        {
            FB.LogInWithReadPermissions(
                new List<string>() { "public_profile", "email", "user_friends" },
                HandleFBLoginResult
                );
        }

    }
    /// <summary>
    /// Set when login was requested before the SDK was ready, and cleared on a login error.
    /// </summary>
    bool loginToFB = false;
    protected void HandleFBLoginResult(IResult result)
    {
        Debug.Log("*************** HandleFBLoginResult=" + result);
        if (!string.IsNullOrEmpty(result.Error))
        {
            Zenritro_Utils2018.jarToast("FB Error..!");
            Debug.Log("--- HideNow call 4444444");
            loginToFB = false;
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled in FB");
        }
        else
        {
            //--------- currently we are not saving to shared pref
            Debug.Log("Logged in FB Done");
        }
    }
}
