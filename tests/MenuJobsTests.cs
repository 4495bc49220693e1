/*
 * Menu-scene tests built on a shared base that turns names or screen points into taps and waits
 * after each one, so slide animations finish before anything is asserted. The base also reads rows
 * from SoundsPage.allSongsUI by song id, reads the gem count straight from PlayerPrefs, and offers
 * two waits: one for the four-row catalogue and one for the two config sprites. Each fact drives
 * the menu through taps, sends or direct calls, then checks PlayerPrefs, on-screen text, page
 * positions and the printed log. Tests that touch the refreshed rows or the config values wait
 * first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu scene's tests: taps that give the page or panel time to arrive, the song rows, the config.
public abstract class MenuTest : GameTest
{
	// A tap, then time for the page or panel it moves to arrive.
	protected void Tap (string name, float seconds = 0.2f)
	{
		// The tap string is "tap " followed by a name or an "x y" pair, so names and points share
		// one path.
		Do ("tap " + name);
		// The default 0.2 s suits popups, while page and panel slides pass 1.2 s or more.
		Run (seconds);
	}

	protected void TapAt (Vector3 p, float seconds = 0.2f)
	{
		// Invariant culture keeps "12.5" from becoming "12,5" under a comma-decimal locale, which
		// would break the x and y pair; z is dropped.
		Tap (string.Format (CultureInfo.InvariantCulture, "{0} {1}", p.x, p.y), seconds);
	}


	protected static PellatoSongDataUI Row (string id)
	{
		// Rows are keyed by song id, so tune3 and tune4 rows are read only after
		// CatalogueRefreshed in the tests that need them.
		return SoundsPage.allSongsUI [id];
	}

	/// <summary>
	/// Read on every use, so a change saved by the store code shows at once; a missing key reads as
	/// 0.
	/// </summary>
	protected static int Gems => PlayerPrefs.GetInt ("Totaldiamonds");


	protected void CatalogueRefreshed ()
	{
		// Start logs three songs, so a fourth row means the refreshed catalogue has been built.
		Until (() => SoundsPage.allSongsUI.Count == 4);
	}

	protected void ConfigLoaded ()
	{
		// The config counts as loaded only once both sprites are set, because the page ad and its
		// image are read from them.
		Until (() => GameConfigs2018.popupAdImg != null && GameConfigs2018.myImgSprite != null);
	}
}

public class MenuJobsTests : MenuTest
{
	[Fact]
	public void StartSeedsGemsAndLevelAndNamesTheFirstSong ()
	{
		// One second of start time, then the seeded defaults are checked: 20 gems, level 1
		// unlocked, three songs parsed, and the first song named on the menu.
		Run (1);
		Assert.Equal (20, Gems);
		Assert.Equal (1, PlayerPrefs.GetInt ("Totallevelsunlocked"));
		Assert.Contains ("xml data songs count=3", Printed);
		Assert.Equal ("Tune One", Text ("MenuPage/SongName"));
		Assert.NotNull (Toaster.mee);
		Assert.True (ZenritroGameAudioSource.mee.bgsound.isPlaying, "music");
	}

	[Fact]
	public void NavigationSlidesPagesAndPanels ()
	{
		Tap ("SettingsBtn", 1.2f);
		// A page slide swaps positions: the page moving in sits at x 0 and the menu moves off to
		// -1000.
		Assert.Equal (0, SettingPage.mee.transform.localPosition.x);
		Assert.Equal (-1000, MenuPage.me.transform.localPosition.x);
		Tap ("HomeBtn", 1.2f);
		Tap ("TaskBtn", 1.2f);
		Assert.Equal (0, StorePage.mee.transform.localPosition.x);
		Tap ("LivesBtn", 1.2f);
		Assert.Equal (0, Find<Transform> ("LivesPanel").localPosition.y);
		Assert.True (Shown ("BlackBg"));
		Assert.True (ZenritroGameAudioSource.mee.buttonSound.isPlaying, "click sound");
		Tap ("LivesCloseBtn", 1.2f);
		Assert.False (Shown ("BlackBg"));
		// The unlock-all popup stays away for the first three visits to the songs page and appears
		// on the fourth.
		for (int visit = 1; visit <= 4; visit++) {
			Assert.False (Shown ("UnlockAllPopup"));
			Tap ("SongsBtn", 1.2f);
			Assert.Equal (0, SoundsPage.mee.transform.localPosition.x);
			if (visit < 4)
				Tap ("SongsHomeBtn", 1.2f);
		}
		Assert.True (Shown ("UnlockAllPopup"));
	}

	[Fact]
	public void CatalogueRefreshRebuildsTheRows ()
	{
		CatalogueRefreshed ();
		// Waiting for tune2's "dv" pref to reach "2" means the refresh has also saved its data,
		// which is checked at the end.
		Until (() => PlayerPrefs.GetString ("tune2dv") == "2");
		// These prefs are set after the refresh and before the songs page opens, yet rows still
		// show them.
		PlayerPrefs.SetInt ("tune1_s", 2);
		PlayerPrefs.SetInt ("tune1_h", 150);
		Tap ("SongsBtn", 1.2f);
		Assert.Contains ("tune4", PlayerPrefs.GetString ("allsongslistxml500"));
		Assert.Equal ("Tune Four", Row ("tune4").transform.Find ("SongNameText").GetComponent<Text> ().text);
		Assert.True (Row ("tune3").Lockset.activeSelf);
		Assert.True (Row ("tune4").shareToUnlockImg.gameObject.activeSelf);
		// Two stars light index 1 but not index 2.
		Assert.True (Row ("tune1").Stars [1].activeSelf && !Row ("tune1").Stars [2].activeSelf);
		Assert.Equal ("HIGH SCORE : 150", Row ("tune1").myHighScore.text);
		Assert.True (Row ("tune2").transform.Find ("UpdateBadge").gameObject.activeSelf);
		Assert.Contains ("\"songID\"", PlayerPrefs.GetString ("tune2_json"));
	}

	[Fact]
	public void TheUnlockedSongDownloadsToTheDataFolder ()
	{
		Text progress = Row ("tune1").transform.Find ("ProgressBarBg").Find ("ProgressTxt").GetComponent<Text> ();
		// The pattern matches either a "Downloading" text in any first-letter case or a transfer
		// rate ending in "b/s".
		Until (() => Regex.IsMatch (progress.text, "ownloading|b/s"));
		// tune1's "sv" pref reaching "2" marks the download as finished, so the file and the
		// cleared badge can be checked.
		Until (() => PlayerPrefs.GetString ("tune1sv") == "2");
		Assert.True (File.Exists (Path.Combine (data, "tune1.mp3")));
		Assert.False (Row ("tune1").transform.Find ("UpdateBadge").gameObject.activeSelf);
		AudioClip clip = null;
		SongsServerUpdates.mee.loadMyAudioFromLocal ("tune1", c => clip = c);
		Until (() => clip != null);
		// The saved file decodes back into a clip of about 12.7 s.
		Assert.InRange (clip.length, 12.7, 12.8);
	}

	[Fact]
	public void LockedRowAsksToBuyAndShareUnlocksItsSong ()
	{
		CatalogueRefreshed ();
		Tap ("SongsBtn", 1.2f);
		// With only level 1 unlocked, tune3 is locked, so the tap asks billing for
		// unlock_all_songs; the purchase is not paid and the level count stays 1.
		TapAt (Row ("tune3").transform.position);
		Assert.Contains ("purchaseProduct: unlock_all_songs (not paid)", Printed);
		Assert.Equal (1, PlayerPrefs.GetInt ("Totallevelsunlocked"));
		// The share tap waits 5.2 s before its unlock pref and the row's unlocked set are checked.
		TapAt (Row ("tune4").shareToUnlockImg.transform.position, 5.2f);
		Assert.Contains ("FB.ShareLink", Printed);
		Assert.Equal (1, PlayerPrefs.GetInt ("tune4shareunlock"));
		Assert.True (Row ("tune4").Unlockset.activeSelf);
	}

	[Fact]
	public void StoreSellsLivesForGemsAndProductsThroughBilling ()
	{
		Tap ("LivesBtn", 1.2f);
		Tap ("Lives1Btn");
		// Lives1Btn costs 10 gems: 20 becomes 10, and the lives button shows 5.
		Assert.Equal (10, Gems);
		Assert.Equal ("5", Text ("LivesBtn/Text"));
		Tap ("LivesCloseBtn", 1.2f);
		Tap ("TaskBtn", 1.2f);
		Tap ("GemsSmallBtn");
		Assert.Contains ("purchaseProduct: gems_small (not paid)", Printed);
		// An unpaid purchase changes nothing; the success event then adds 50, so 10 becomes 60.
		Assert.Equal (10, Gems);
		Assert.Equal ("BUY", Text ("GemsSmallBtn/Text"));
		Prime31.GoogleIABManager.RaisePurchaseSucceeded ("gems_small");
		Assert.Equal (60, Gems);
		Assert.Equal ("60", Text ("GemsBtn/Text"));
	}

	[Fact]
	public void WatchVideoRewardsCoinsThenDoubleCoins ()
	{
		Tap ("WatchVideoBtn");
		// The first video adds 10 (20 to 30) and the double offer adds 20 more (50), then the
		// popup closes.
		Assert.Equal (30, Gems);
		Assert.Equal ("10 coins added successfully..\nwatch one more video to get 20 coins", Text ("WatchVideoText"));
		Tap ("WatchDoubleBtn");
		Assert.Equal (50, Gems);
		Assert.False (Shown ("WatchVideoPop"));
	}

	[Fact]
	public void InterstitialOnTheMenuUntilAdsAreRemoved ()
	{
		Do ("load MenuPage");
		Run (0.5f);
		// Start plus one reload make two interstitials; once NoAdsDone is "true" the next reload
		// adds none.
		Assert.Equal (2, Count ("Ad shown: interstitial"));
		PlayerPrefs.SetString ("NoAdsDone", "true");
		Do ("load MenuPage");
		Run (0.5f);
		Assert.Equal (2, Count ("Ad shown: interstitial"));
	}

	[Fact]
	public void RemoteConfigFeedsTheMenu ()
	{
		ConfigLoaded ();
		Until (() => GameConfigs2018.mee.exitAdMee.allExitImagesAndlinks.Count == 2);
		Assert.Equal ("Example Games", GameConfigs2018.moreGamePubId);
		Assert.Equal ("market://details?id=com.example.othergame", GameConfigs2018.popupAdClickLink);
		Assert.Equal ("com.example.othergame", PlayerPrefs.GetString ("currentgameid"));
		// The task button's coin count comes from the remote config, and the same 12 is checked as
		// the reward below.
		Assert.Equal ("Get 12 coins", Text ("TaskInstallBtn/Text"));
		Assert.Contains ("OneSignal initialized: ONESIGNAL_APP_ID_SERVER", Printed);
	}

	[Fact]
	public void InstallTaskGoesFromStoreSearchToReward ()
	{
		ConfigLoaded ();
		Tap ("TaskBtn", 1.2f);
		Tap ("TaskInstallBtn");
		Assert.Equal ("Task to complete.", Text ("TaskHeading"));
		Assert.Equal ("Example Games", Text ("TaskKeyword"));
		// The first check opens a store search for the config's keyword and relabels the button
		// "Confirm".
		Tap ("TaskCheckBtn");
		Assert.Contains ("OpenURL: market://search?q=Example Games", Printed);
		Assert.Equal ("Confirm", Text ("TaskCheckBtn/Text"));
		// Confirming without the game installed only toasts; with GAME_INSTALLED naming the
		// package it pays 12, so 20 becomes 32.
		Tap ("TaskCheckBtn");
		Assert.Contains ("Toast: Complete task to get reward..!", Printed);
		Environment.SetEnvironmentVariable ("GAME_INSTALLED", "com.example.othergame");
		Tap ("TaskCheckBtn");
		Assert.Equal (32, Gems);
		Tap ("TaskInstallBtn");
		Assert.Equal ("Task Completed", Text ("TaskHeading"));
	}

	[Fact]
	public void SocialRewardsGiftRateAndShare ()
	{
		Tap ("GiftBtn");
		Assert.Equal (GameConfigs2018.discountMessage, Text ("GiftMessage"));
		Tap ("GiftSubscribeBtn");
		Assert.Contains ("OpenURL: https://www.youtube.com/user/examplestudio/feed", Printed);
		Assert.False (Find<Button> ("GiftSubscribeBtn").interactable);
		// The subscribe reward is not paid at once: gems stay 20 and reach 70 after 3 s.
		Assert.Equal (20, Gems);
		Run (3);
		Assert.Equal (70, Gems);
		Tap ("GiftCloseBtn");
		Tap ("SettingsBtn", 1.2f);
		Tap ("RateBtn");
		Assert.Equal (GameConfigs2018.rateMessage, Text ("FeedbackDescription"));
		Tap ("FeedbackCloseBtn");
		Tap ("ShareBtn");
		Assert.Contains ("FB.ShareLink: http://share.example/game", Printed);
	}

	[Fact]
	public void QuitPopupMoreGamesAndPageAd ()
	{
		ConfigLoaded ();
		Until (() => GameConfigs2018.mee.exitAdMee.allExitImagesAndlinks.Count == 2);
		Tap ("MoreGamesBtn");
		Assert.Contains ("OpenURL: market://search?q=pub:Example Games", Printed);
		Run (3);
		Tap ("PopupAd");
		Assert.Contains ("OpenURL: market://details?id=com.example.othergame", Printed);
		Do ("key Escape");
		Run (0.1f);
		Assert.Equal ("Do You want to Quit?", Text ("ExitHeadline"));
		Assert.NotNull (Find<Image> ("ExitImg2").sprite);
		Tap ("ExitImg2");
		// Two details links have opened by now: the page ad's and the second exit image's.
		Assert.Equal (2, Count ("OpenURL: market://details?id=com.example."));
		Tap ("QuitYesBtn");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void PromoCodeIsAskedCheckedAndRewarded ()
	{
		CatalogueRefreshed ();
		Tap ("SettingsBtn", 1.2f);
		Tap ("PromoBtn");
		Assert.Contains ("PromoCode: Please Enter Promo Code..!", Printed);
		// The promo code "levels_4" unlocks every song but does not set NoAdsDone.
		Do ("send GameConfigs2018 onPromoCode levels_4");
		Assert.Contains ("Toast: Promo code applied..!", Printed);
		Assert.Equal (SoundsPage.Totalnoofsongs, PlayerPrefs.GetInt ("Totallevelsunlocked"));
		Assert.False (PlayerPrefs.HasKey ("NoAdsDone"));
	}

	[Fact]
	public void PlayGamesSignInOutScoresAndAchievements ()
	{
		Tap ("SettingsBtn", 2.2f);
		// The player is already signed in after start, so the first tap signs out and the second
		// signs back in.
		Assert.Equal ("Sign Out", Text ("SignInBtn/Text"));
		Tap ("SignInBtn", 1.1f);
		Assert.Equal ("Sign In", Text ("SignInBtn/Text"));
		Assert.False (Social.localUser.authenticated);
		Tap ("SignInBtn", 1.1f);
		Assert.Equal ("Sign Out", Text ("SignInBtn/Text"));
		Zenritro_GPGManager.submitScoreToLeaderBoard (120);
		// Achievement 2 shows up as YOUR_ACHIEVEMENT_ID_1 at 100%, as the assertion below checks.
		Zenritro_GPGManager.checkAchievementUnlock (2);
		Tap ("HomeBtn", 1.2f);
		Tap ("LeaderboardBtn", 1.2f);
		Tap ("ShowLeaderboardBtn");
		Tap ("ShowAchievementsBtn");
		Assert.Contains ("YOUR_LEADERBOARD_ID: Local Player 120", Printed);
		Assert.Contains ("YOUR_ACHIEVEMENT_ID_1 100%", Printed);
		Assert.Contains ("Player sessions=", Printed);
	}

	[Fact]
	public void FacebookAndPushStartAndAnswer ()
	{
		Assert.Contains ("FB.ActivateApp", Printed);
		Tap ("SettingsBtn", 1.2f);
		Tap ("FbLoginBtn");
		Assert.Contains ("FB.LogInWithReadPermissions: public_profile, email, user_friends", Printed);
		// The selected level feeds the checkout event's level field, logged as level=2.
		MenuPage.LevelselectedbyUser = 2;
		Zenritro_FbManager.LogBeforeBuying ("gems_small");
		Assert.Contains ("fb_mobile_initiated_checkout value=1 {fb_content_id=gems_small, fb_currency=, level=2}", Printed);
		ConfigLoaded ();
		GameConfigs2018.mee.ThisGameCategory = GameConfigs2018.GameCategory.Casual;
		// Changing the category before the local init switches to the casual app id, where start
		// used the server id.
		PushNotificator.mee.initOneSignalLocally ();
		Assert.Contains ("OneSignal initialized: ONESIGNAL_APP_ID_CASUAL", Printed);
		Do ("send OneSignalRuntimeObject_KEEP onPushNotificationReceived hello");
		Assert.Contains ("HandleNotificationReceived: hello", Printed);
		Do ("send GameConfigs2018 onRegisteredForPushNotifications token42");
		Assert.Equal ("token42", PushNotificator.PushTag);
	}

	[Fact]
	public void InternetCheckJavaHashAndNotifications ()
	{
		// Waits until both lines have been printed: the network check and the number.
		Until (() => Printed.Contains ("Network available.") && Printed.Contains ("1473490364"));
		Assert.True (Zenritro_Utils2018.isInternetReachonMainThread);
		Assert.Equal (3, AndroidJavaClass.localNotifications.Count);
		Environment.SetEnvironmentVariable ("GAME_NOTIF", "you got 50 coins");
		Zenritro_Utils2018.StartLocalNotifications ();
		// A notification text naming 50 coins adds them (20 to 70) without scheduling more than
		// the three set at start.
		Assert.Equal (70, Gems);
		Assert.Equal (3, AndroidJavaClass.localNotifications.Count);
	}

	[Fact]
	public void EditorRecordsASongWithoutDataAndSavesItsLayout ()
	{
		// tune1 must be downloaded first, because the editor records over that song.
		Until (() => PlayerPrefs.GetString ("tune1sv") == "2");
		Tap ("EditorToggle");
		Do ("load MenuPage");
		Run (0.5f);
		// With the editor toggle on, a menu reload reports 1000 levels unlocked.
		Assert.Equal (1000, PlayerPrefs.GetInt ("Totallevelsunlocked"));
		Tap ("PlayBtn");
		Until (() => UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "Level 1");
		Run (16);
		string saved = File.ReadAllText (Path.Combine (data, "tune1.json"));
		// Sixteen seconds of play with no song data saved a layout with at least six tile times.
		Assert.True (JsonUtility.FromJson<PellatoSongData> (saved).allTimes.Count >= 6);
		Do ("load MenuPage");
		Run (0.5f);
		Tap ("DeleteCacheBtn");
		// Deleting the cache removes the saved gem count as well.
		Assert.False (PlayerPrefs.HasKey ("Totaldiamonds"));
	}
}
