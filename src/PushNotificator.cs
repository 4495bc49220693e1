/*
 * Sets up OneSignal push notifications and logs what arrives. When updateOneSignalIDsFromXML is
 * false, Start picks an app ID from the game's category and initialises OneSignal with it;
 * otherwise initOneSignalWithDisID is left for another caller. The registration callbacks keep the
 * latest device token in the static PushTag.
 */
using System;
using UnityEngine;


public class PushNotificator : MonoBehaviour
{
	private static int wklyNotificationID = 0;

	public static PushNotificator mee;
	/// <summary>
	/// Empty until onRegisteredForPushNotifications stores a token.
	/// </summary>
	public static String PushTag=String.Empty;

	private static OneSignal.NotificationOpened notificationOpenedHandler;
	private static OneSignal.NotificationReceived notificationReceivedHandler;

	private string notificationText = "Pushwoosh is not initialized";
	public bool updateOneSignalIDsFromXML=true;

	void Start() 
	{
		// Set before the init check, so mee is available even when initialisation is left to
		// another caller.
		mee=this;
		if(!updateOneSignalIDsFromXML){
			Debug.Log("local init OneSignal updateOneSignalIDsFromXML=false="+updateOneSignalIDsFromXML);
			initOneSignalLocally();
		}
	
	}


	/// <summary>
	/// Action, Innovative, Puzzle and Tapping share the default app ID; a category with no branch
	/// here leaves OneSignal uninitialised.
	/// </summary>
	public void initOneSignalLocally()
	{
		if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Action)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_DEFAULT","GOOGLE_PROJECT_NUMBER");

		}
		else if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Casual)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_CASUAL","GOOGLE_PROJECT_NUMBER");
		}
		else if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Driving)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_DRIVING","GOOGLE_PROJECT_NUMBER");

		}
		else if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Innovative)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_DEFAULT","GOOGLE_PROJECT_NUMBER");

		}
		else if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Match3)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_MATCH3","GOOGLE_PROJECT_NUMBER");
		}
		else if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Puzzle)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_DEFAULT","GOOGLE_PROJECT_NUMBER");

		}
		else if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Racing)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_RACING","GOOGLE_PROJECT_NUMBER");
		}
		else if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Simulation)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_SIMULATION","GOOGLE_PROJECT_NUMBER");
		}
		else if(GameConfigs2018.mee.ThisGameCategory==GameConfigs2018.GameCategory.Tapping)
		{
			initOneSignalWithDisID("ONESIGNAL_APP_ID_DEFAULT","GOOGLE_PROJECT_NUMBER");

		}
	}

	public void initOneSignalWithDisID(String oneSignalID,String googleId)
	{
		Zenritro_Utils2018.jarToast ("Init OneSignalID="+oneSignalID +" googleID="+googleId,true,true);
		// Both handlers are registered in the same builder chain before EndInit is called.
		OneSignal.StartInit (oneSignalID, googleId).HandleNotificationOpened (HandleNotification).HandleNotificationReceived (HandleNotificationReceived).EndInit ();
	}

	static void HandleNotification(OSNotificationOpenedResult result)
	{
		print("GameControllerExample:HandleNotification:message" + result);
	}

	/// <summary>
	/// Only logs; the notification is not otherwise acted on here.
	/// </summary>
	static void HandleNotificationReceived(OSNotification result)
	{
		OSNotificationPayload payload = result.payload;
		string message = payload.body;
		Debug.Log ("HandleNotificationReceived: " + message);
		Debug.Log ("displayType: " + result.displayType);

	}

	/// <summary>
	/// Overwrites PushTag on each registration, so it holds the most recent token.
	/// </summary>
	private void onRegisteredForPushNotifications(string token)
	{
		notificationText = "Received token: \n" + token;
		Debug.Log (notificationText);

		PushTag=token;

	}

	//if for some reason push notification registration has failed this function is called
	private void onFailedToRegisteredForPushNotifications(string error)
	{
		notificationText = "Error ocurred while registering to push notifications: \n" + error;
		Debug.Log (notificationText);
	}

	/// <summary>
	/// Logs the raw payload string and passes it on unchanged to onPushMessage.
	/// </summary>
	private void onPushNotificationsReceived(string payload)
	{

		Debug.Log (payload);
		onPushMessage (payload);
	}

	public void onPushMessage(String myMessage)
	{
		return;


	}
}
