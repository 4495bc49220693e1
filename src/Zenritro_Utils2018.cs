/*
 * Static helpers that call a Java activity class through AndroidJavaClass for toasts, install
 * checks, promo dialogs and local notifications, plus internet checks. jarToast is the common
 * message path used by the other managers. StartLocalNotifications reads a coin reward left by an
 * earlier notification, then replaces pending notifications with three new ones.
 * isInternetConnected reports reachability through a callback, running a ping coroutine on the
 * MonoBehaviour passed in.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public class Zenritro_Utils2018 : MonoBehaviour
{

    public static string gameName = "Game 2018";
    public static string promoCode1 = "happy_2";
    public static string promoCode2 = "levels_4";
    public static string promoCode3 = "bribevia393_3";

    /// <summary>
    /// Needs at least three entries before StartLocalNotifications runs, since it picks indexes 0
    /// to 2.
    /// </summary>
    public static string[] localNotifList;


    public static bool isInternetReachonMainThread = true;
    public delegate void OnInternet(bool done);
    protected static OnInternet myCurrentCallBack;

    void Start()
    {
    }

    /// <summary>
    /// Non-tester messages always go to the native toast; tester messages go there only when
    /// GameConfigs2018.isTester is true. Every message is also logged twice, once as info and once
    /// as an error.
    /// </summary>
    public static void jarToast(string msg, bool fortester = false, bool noEditorAlert = false)
    {
        if (!fortester)
        {
            jarclass("showUnityMsg", msg);
        }
        else if (GameConfigs2018.isTester)
        {
            jarclass("showUnityMsg", msg);
        }

        Debug.Log("jartoast=" + msg);
        Debug.LogError(msg);
    }
    public static void jarclass(string method, string msg)
    {
        // A new class handle is created on each call, and the static Java method receives msg as
        // its only argument.
        AndroidJavaClass myjavaclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
        myjavaclass.CallStatic(method, new object[] { msg });
        Debug.Log("JarClass Method=" + method + " LogMsg=" + msg);
    }
    public static bool isGameInstalled(string gamePackageID)
    {
        AndroidJavaClass myjavaclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
        string msgReturned = myjavaclass.CallStatic<string>("isInstalled", new object[] { gamePackageID });
        // Java returns a string, so only the exact text "true" counts as installed.
        if (msgReturned == "true")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //------- ACTIVITY HELPERS
    #region Activity External Functions
    //-------------- Other Basic EXternal
    static void createLocalNotif(string message, string title, long timeInMSecs)
    {
        AndroidJavaClass myjavaclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
        myjavaclass.CallStatic("createLocalNotification", new object[] { message, title, timeInMSecs });
    }
    public static void StartLocalNotifications()
    {
        string receivedString = "";
        AndroidJavaClass myjavaclass = new AndroidJavaClass("com.example.passmsg.MainActivity");

        receivedString = myjavaclass.CallStatic<string>("getLocalNotifValues");
        if (receivedString != null)
        {
            if (receivedString.Length > 1)
            {
                int coins = 0;
                // Takes the first run of digits as the coin count. Example: "bonus 50 coins"
                // yields 50; a string with no digits leaves coins at 0, and nothing is added.
                int.TryParse(System.Text.RegularExpressions.Regex.Match(receivedString, @"\d+").Value, out coins);
                if (coins > 0)
                {
                    Debug.Log("coins#######" + coins);
                    GameConfigs2018.mee.SendMessage("AddCoinsCallBack", coins);
                }
            }
        }

        // Cancelling before scheduling stops repeated calls from stacking notifications; the three
        // new ones fire one, two and three days out (86,400,000 ms per day).
        myjavaclass.CallStatic("CancleAllLocalNotifs");
        // Integer Random.Range excludes its maximum, so the message comes from index 0, 1 or 2.
        createLocalNotif(localNotifList[UnityEngine.Random.Range(0, 3)] + gameName, gameName, 1000L * 3600 * 24);
        createLocalNotif(localNotifList[UnityEngine.Random.Range(0, 3)] + gameName, gameName, 1000L * 3600 * 24 * 2);
        createLocalNotif(localNotifList[UnityEngine.Random.Range(0, 3)] + gameName, gameName, 1000L * 3600 * 24 * 3);
    }
    public string LocalIPAddress()
    {
        string localIP = "";
        return localIP;
    }
    public static void ShowEditorAlert(string msg)
    {
    }
    public static void usePromoCode(string message)
    {
        Debug.Log("-->> promo is=" + promoCode1);
        AndroidJavaClass myjavaclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
        myjavaclass.CallStatic("showPromoCode", new object[] { message, "xyzzyx" });
    }
    public static void StartBelowWithTread()
    {
        Thread thread = new Thread(ListenThread);
        // A foreground thread keeps the process alive until it finishes.
        thread.IsBackground = false;
        thread.Start();
    }
    public static void ListenThread()
    {
        // A thread created outside Unity must attach to the JVM before any Java call and detach
        // before it ends.
        AndroidJNI.AttachCurrentThread();
        //------------ in below func, we can call ACTIVTY methods . make sure its static so that we dont want any objects
        AndroidJavaObject s = new AndroidJavaObject("java.lang.String", "some_string");
        int hash = s.Call<int>("hashCode");
        Debug.Log(hash);
        AndroidJNI.DetachCurrentThread();
    }
    #endregion

    //-------- Noficication class
    public static void showPopupNotificationAt(string description)
    {
    }

    public static void checkInternetReachble()
    {
        // This only ever lowers the flag; it is not raised again here.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isInternetReachonMainThread = false;
        }
    }
    public static void isInternetConnected(MonoBehaviour mee, string host, OnInternet callback)
    {
        // Stored statically, so a newer call replaces it; the coroutine still receives its own
        // callback argument.
        myCurrentCallBack = callback;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (myCurrentCallBack != null)
                myCurrentCallBack(false);
        }
        else
        {
            // The ping wait needs a running coroutine, hence the MonoBehaviour argument.
            mee.StartCoroutine(CheckConnection(host, callback));
        }
    }

    static IEnumerator CheckConnection(string host, OnInternet callback)
    {
        // Polls every frame. It reports true once the ping has finished with a non-negative time,
        // and false once more than 2 seconds of level time pass; a finished ping with a negative
        // time keeps waiting until that limit. Example: started at 10.0 s, the check gives up on
        // the first frame after 12.0 s.
        float startTime = Time.timeSinceLevelLoad;
        Ping ping;
        if (!string.IsNullOrEmpty(host))
        {
            ping = new Ping(host);
        }
        else
        {
            // When no host is given, a fixed IP address is pinged instead.
            ping = new Ping("199.59.148.82");
        }

        while (true)
        {
            Debug.Log("Checking network...");
            if (ping.isDone && ping.time >= 0)
            {
                Debug.Log("Network available.");
                if (callback != null)
                    callback(true);
                break;
            }

            if (Time.timeSinceLevelLoad - startTime > 2f)
            {
                //----- passed time is more than 2 seconds
                if (callback != null)
                    callback(false);
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }



}
