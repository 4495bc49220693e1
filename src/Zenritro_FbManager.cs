/*
 * Initializes the Facebook SDK and activates the app on start and on each return to the
 * foreground. Static helpers log checkout, purchase and level events with the current level
 * attached. Prices and currencies come from PlayerPrefs entries keyed by product id.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;


public class Zenritro_FbManager : MonoBehaviour
{

	static InitDelegate yr;
	void Awake ()
	{
		if (FB.IsInitialized) {
			FB.ActivateApp ();
		} else {
			FB.Init(() => {
				FB.ActivateApp();
				Zenritro_Utils2018.jarToast("2Fb activated..",true,true);
			});
		}
	}

	private void OnApplicationPause (bool pauseStatus)
	{
		// A false pauseStatus means the app has returned to the foreground.
		if (!pauseStatus) {
			// Check the pauseStatus to see if we are in the foreground
			// or background
			if (FB.IsInitialized) {
				FB.ActivateApp ();
			}
		}

	}

	public static void LogBeforeBuying(string contentId)
	{
		var parameters = new Dictionary<string, object>();
		parameters["fb_content_id"] = contentId;
		// The currency is read from the key contentId + "currency", and the price from the key
		// contentId, which defaults to "1".
		parameters["fb_currency"]=PlayerPrefs.GetString(contentId+"currency");
		parameters["level"] = GameConfigs2018.currentLevel;

		FB.LogAppEvent(
			"fb_mobile_initiated_checkout",
			float.Parse( PlayerPrefs.GetString(contentId,"1")),
			parameters
		);
	}

	public static void LogPurchaseDoneEvent(string productId)
	{
		var parameters = new Dictionary<string, object>();
		parameters["level"] = GameConfigs2018.currentLevel;
		FB.LogPurchase(
			long.Parse(PlayerPrefs.GetString (productId + "amount","1")),
			PlayerPrefs.GetString (productId+"currency"),
			parameters
		);
	}

	public static void LogCompletedLevel(int level)
	{
		var fbparameters = new Dictionary<string, object>();
		fbparameters["fb_level"] = level;
		FB.LogAppEvent(
			"fb_mobile_level_achieved",
			null,
			fbparameters
		);
	}
	public static void LogStartedLevel(int level,string contentType)
	{
		var fbparameters = new Dictionary<string, object>();
		fbparameters["fb_level"] = level;
		fbparameters["fb_content_type"] = contentType;
		// The level number also serves as the content id.
		fbparameters["fb_content_id"] = level;
		FB.LogAppEvent(
			"fb_mobile_content_view",
			null,
			fbparameters
		);
	}

}
