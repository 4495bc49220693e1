/*
 * Sets up the app-wide singleton on a persistent object, then starts ad loading, notifications, a
 * connectivity check and a remote config download. The config coroutine copies each top-level XML
 * element's text into a shared static dictionary, and sets any of its nine keys that are absent or
 * empty to the string "false". It then applies the values: the tester flag, links, task key, exit
 * images, push setup and two sprite downloads. Rewarded videos and interstitials try AdMob first
 * and fall back to Unity Ads. A promo code grants a product by sending a purchase built in code to
 * InappSuccessCallBacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Facebook.Unity;
using Prime31;
using UnityEngine;

/// <summary>
/// The game's hub: remote config, rewarded videos, rotation ads, sharing and promo codes.
/// It derives from CallBAcksVideoInapps, so "AddCoinsCallBack" and "InappSuccessCallBacks" sent to
/// this object land there. Keep it on the persistent managers object with the ads, billing,
/// Facebook, Play Games and push managers.
/// </summary>
public class GameConfigs2018 : CallBAcksVideoInapps
{
	public enum GameCategory
	{
		Action,
		Casual,
		Driving,
		Innovative,
		Match3,
		Puzzle,
		Racing,
		Simulation,
		Tapping
	}

	public static GameConfigs2018 mee;
	public static bool isTester = false;
	public static bool isLandScapeGame = false;
	public static bool fromPromo = false;
	/// <summary>
	/// Set by showAnyRewardedVideo before either network is asked. It stays set even when no video
	/// could be shown.
	/// </summary>
	public static GTARewardType currentRewardDetrails = GTARewardType.NoVideo;
	public static AdsPageType currentPageType = AdsPageType.none;
	/// <summary>
	/// Time.time of the last AdMob interstitial. It is not updated when the Unity Ads fallback
	/// plays.
	/// </summary>
	public static float adshowenAt = 0;
	public static int currentLevel { get { return MenuPage.LevelselectedbyUser; } }
	public static int playerSessions = 0;

	// The remote config sits next to the song catalogue; missing keys read "false".
	public static string configxml = "https://s3.amazonaws.com/lanriren/piano/gameconfig2018.xml";
	/// <summary>
	/// Keyed by element name. A later duplicate element overwrites an earlier one.
	/// </summary>
	public static Dictionary<string, string> finalDataDictionary = new Dictionary<string, string> ();
	public static string[] SetsSeps = new string[] { "||" };
	public static string[] Seps = new string[] { "^^" };

	public static Sprite popupAdImg, myImgSprite;
	public static string popupAdClickLink = string.Empty;
	public static string moreGamePubId = string.Empty;
	public static string shareLink = "http://share.example/game";
	/// <summary>
	/// Static fields initialise in text order, so gameName is already set when rateMessage is built
	/// from it.
	/// </summary>
	public static string gameName = Zenritro_Utils2018.gameName;
	public static string rateMessage = "Enjoying " + gameName + "? Tell us what you think.";
	public static string discountMessage = "Special gift: unlock everything at a discount.";
	public static string discountID = string.Empty;
	public static string NoAdsDone = "NoAdsDone";

	public string[] inappIds_All;
	public string[] inappIds_Buy_OneTimeOnly;
	public int videoRewardCoinsToAdd = 10;
	public GameCategory ThisGameCategory = GameCategory.Tapping;
	public ExitNewUI exitAdMee;

	void Awake ()
	{
		mee = this;
		DontDestroyOnLoad (gameObject);
		// The discount pack is the last product, as BUYDISC buys it.
		discountID = inappIds_All [inappIds_All.Length - 1];
		Zenritro_Utils2018.localNotifList = new string[] {
			"Your daily gems are waiting in ",
			"New songs to play in ",
			"Beat your best score in "
		};
	}

	void Start ()
	{
		Zenritro_AdmobManager.loadGoogleVideoForFirstTime ();
		Zenritro_AdmobManager.LoadFullScreenAd ();
		Zenritro_UnityAdsManager.loadUnityads ();
		Zenritro_Utils2018.StartLocalNotifications ();
		Zenritro_Utils2018.StartBelowWithTread ();
		Zenritro_Utils2018.isInternetConnected (this, string.Empty, (bool online) => Zenritro_Utils2018.isInternetReachonMainThread = online);
		StartCoroutine (loadConfig ());
	}

	IEnumerator loadConfig ()
	{
		WWW www = new WWW (configxml);
		// The coroutine resumes here only after the download has finished or failed.
		yield return www;
		if (www.error == null) {
			XmlDocument doc = new XmlDocument ();
			// Malformed XML makes LoadXml throw, which ends the coroutine before the defaults
			// below are set.
			doc.LoadXml (www.text);
			foreach (XmlNode node in doc.DocumentElement.ChildNodes) {
				// Only direct children of the root are read, with their text trimmed, so <tester>
				// true </tester> gives "true".
				finalDataDictionary [node.Name] = node.InnerText.Trim ();
			}
		} else {
			Debug.Log ("Config not loaded: " + www.error);
		}
		// This also runs after a failed download, so each key read below exists. From here on,
		// "false" means "not configured".
		foreach (string key in new string[] { "exitimages", "popupadimg", "popupadlink", "taskicon", "taskkey", "moregamepubid", "tester", "onesignalid", "googleprojectid" }) {
			if (!finalDataDictionary.ContainsKey (key) || finalDataDictionary [key] == string.Empty) {
				finalDataDictionary [key] = "false";
			}
		}
		// Only the exact lowercase "true" turns tester mode on.
		if (finalDataDictionary ["tester"] == "true") {
			isTester = true;
		}
		if (finalDataDictionary ["popupadlink"] != "false") {
			popupAdClickLink = finalDataDictionary ["popupadlink"];
		}
		if (finalDataDictionary ["moregamepubid"] != "false") {
			moreGamePubId = finalDataDictionary ["moregamepubid"];
		}
		if (finalDataDictionary ["taskkey"] != "false") {
			Tasksetup.setMyTaskKey (finalDataDictionary ["taskkey"]);
		}
		// Unity's bool conversion is false for an unassigned or destroyed component.
		if (exitAdMee) {
			exitAdMee.loadAllExitImages ();
		}
		if (PushNotificator.mee && PushNotificator.mee.updateOneSignalIDsFromXML) {
			if (finalDataDictionary ["onesignalid"] != "false") {
				// The project id passed here may itself be "false" when only the id was
				// configured.
				PushNotificator.mee.initOneSignalWithDisID (finalDataDictionary ["onesignalid"], finalDataDictionary ["googleprojectid"]);
			} else {
				PushNotificator.mee.initOneSignalLocally ();
			}
		}
		if (finalDataDictionary ["popupadimg"] != "false") {
			// The sprites arrive later. Until then, popupAdImg and myImgSprite keep their previous
			// values.
			StartCoroutine (loadSprite (finalDataDictionary ["popupadimg"], (Sprite s) => popupAdImg = s));
		}
		if (finalDataDictionary ["taskicon"] != "false") {
			StartCoroutine (loadSprite (finalDataDictionary ["taskicon"], (Sprite s) => myImgSprite = s));
		}
	}

	IEnumerator loadSprite (string url, Action<Sprite> done)
	{
		WWW www = new WWW (url);
		yield return www;
		if (www.error == null) {
			// The sprite covers the whole downloaded texture, with its pivot at the bottom-left
			// corner.
			done (Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), new Vector2 (0, 0)));
		} else {
			Debug.Log ("Image not loaded: " + url + " " + www.error);
		}
	}

	public static void openURL (string url)
	{
		Application.OpenURL (url);
	}

	public void showAnyRewardedVideo (GTARewardType rewardType)
	{
		currentRewardDetrails = rewardType;
		// The && short-circuits: Unity Ads is asked only when AdMob shows nothing, and the toast
		// appears only when both fail.
		if (!Zenritro_AdmobManager.ShowGoogleRewardedAd () && !Zenritro_UnityAdsManager.ShowUnityRewardedAd ()) {
			Zenritro_Utils2018.jarToast ("No video available now, try again later..!");
		}
	}

	public void onVideoRewarded (bool watchedFully)
	{
		VideoWatchedCallBacks (watchedFully);
	}

	// Every page but none and BlankPage takes an interstitial, until remove-ads is bought.
	public void showRotationAds (int levelNo, AdsPageType pageType, bool atStart = true)
	{
		currentPageType = pageType;
		// Remove-ads counts only when it is stored as the string "true".
		if (PlayerPrefs.GetString (NoAdsDone) == "true" || pageType == AdsPageType.none || pageType == AdsPageType.BlankPage) {
			return;
		}
		if (atStart) {
			showRotationAds_Start ();
		} else {
			showRotationAds_End ();
		}
		// After an AdMob interstitial shows, the next one is requested at once. Otherwise a Unity
		// Ads video plays in the "video" placement.
		if (Zenritro_AdmobManager.ShowAdmobIfYouCan ()) {
			adshowenAt = Time.time;
			Zenritro_AdmobManager.LoadFullScreenAd ();
		} else {
			Zenritro_UnityAdsManager.ShowUnityRewardedAd ("video");
		}
	}

	public void shareFB (string message)
	{
		FB.ShareLink (new Uri (shareLink), gameName, message, null, (IShareResult result) => {
			Debug.Log ("Shared: " + result.RawResult);
		});
	}

	// Promo codes end in the 1-based product they grant, as task rewards do.
	public void onPromoCode (string code)
	{
		if (code != Zenritro_Utils2018.promoCode1 && code != Zenritro_Utils2018.promoCode2 && code != Zenritro_Utils2018.promoCode3) {
			Zenritro_Utils2018.jarToast ("Wrong promo code..!");
			return;
		}
		GooglePurchase purchase = new GooglePurchase (new Dictionary<string, object> ());
		// The digits after the last underscore give a 1-based index, so a code ending "_2" grants
		// inappIds_All[1].
		purchase.productId = inappIds_All [int.Parse (code.Substring (code.LastIndexOf ('_') + 1)) - 1];
		// The flag is set before SendMessage, so it is already true when the handler runs. Nothing
		// here resets it.
		fromPromo = true;
		Zenritro_Utils2018.jarToast ("Promo code applied..!");
		// SendMessage calls InappSuccessCallBacks right away on every component of this object
		// that has that method.
		SendMessage ("InappSuccessCallBacks", purchase);
	}

	// Zenritro_GPGManager.getStats sends the player's number of sessions here.
	public void playerstats (int numberOfSessions)
	{
		playerSessions = numberOfSessions;
		Debug.Log ("Player sessions=" + numberOfSessions);
	}
}
