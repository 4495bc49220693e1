/*
 * Tests for the rules, branches and failure paths under the menu's jobs, reusing MenuTest's tap
 * and wait helpers. They cover when gems are seeded again, what the store does with too few gems,
 * how task keys are split and rejected, and how stored song versions decide updates. They also
 * follow how a download run skips songs, fails or stops, and what each product and video grants
 * and restores. Several cases are theories whose rows pair an input with the pref key and value it
 * should leave behind. ConfirmTask and UpdateToTheThirdSong are setup sequences shared between
 * facts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths under the menu's jobs.
public class MenuRulesTests : MenuTest
{
	static string Pref (string key)
	{
		// String prefs come back as text; when GetString gives null the int value is used, so one
		// assertion covers both kinds and a missing key reads as "0".
		return PlayerPrefs.GetString (key, null) ?? PlayerPrefs.GetInt (key).ToString ();
	}

	[Theory]
	[InlineData (true, 23)]
	[InlineData (false, 20)]
	public void GemsAreSeededAgainOnlyUntilTheyFirstChange (bool changed, int after)
	{
		// Adding 5 and deducting 2 gives 23 (20 + 5 - 2), and that value survives a reload; 23
		// written directly is reseeded back to 20.
		if (changed) {
			Storemanager.AddDiamonds (5);
			Storemanager.DeductDiamonds (2);
		} else
			PlayerPrefs.SetInt ("Totaldiamonds", 23);
		Do ("load MenuPage");
		Run (0.5f);
		Assert.Equal (after, Gems);
		Assert.Equal (after.ToString (), Text ("GemsBtn/Text"));
	}

	[Fact]
	public void LivesWithTooFewGemsOpenTheGemsPanelAndThePackGoesToBilling ()
	{
		PlayerPrefs.SetInt ("Totaldiamonds", 15);
		Tap ("LivesBtn", 1.2f);
		// Lives2Btn needs more than 15 gems, so nothing is spent, no lives are given, the gems
		// panel slides to y 0 and the lives panel moves to 1500.
		Tap ("Lives2Btn", 1.5f);
		Assert.Equal (15, Gems);
		Assert.Equal (0, Storemanager.GetLives ());
		Assert.Equal (0, Find<Transform> ("GemsPanel").localPosition.y);
		Assert.Equal (1500, Find<Transform> ("LivesPanel").localPosition.y);
		Tap ("LivesBtn", 1.2f);
		Tap ("LivesPackBtn");
		Assert.Contains ("purchaseProduct: unlock_levels (not paid)", Printed);
	}

	// The config's task, confirmed with the game installed.
	void ConfirmTask (string key)
	{
		ConfigLoaded ();
		Tasksetup.setMyTaskKey (key);
		Environment.SetEnvironmentVariable ("GAME_INSTALLED", key.Split ('_') [0]);
		Tap ("TaskBtn", 1.2f);
		Tap ("TaskInstallBtn");
		Tap ("TaskCheckBtn");
		Tap ("TaskCheckBtn");
	}

	[Fact]
	public void TaskRewardNumberGrantsThatProductWithoutRemovingAds ()
	{
		// Reward number 3 sets every level-lock flag and marks the task completed but leaves ads
		// on.
		ConfirmTask ("com.example.b_3_Unlock levels_Example");
		Assert.Equal ("111111111111111", PlayerPrefs.GetString ("BMXRACERLEVELLOCKS"));
		Assert.False (PlayerPrefs.HasKey ("NoAdsDone"));
		Assert.Equal ("completed", PlayerPrefs.GetString ("status2018"));
	}

	[Fact]
	public void TaskRewardBeyondTheProductsOnlyToasts ()
	{
		ConfirmTask ("com.example.b_9_Nothing_Example");
		// Reward 9 reports inapp 8, one below the number, so the index counts from zero; the gems
		// stay at the seeded 20.
		Assert.Contains ("Toast: TaskKey Issue, \n don't have inapps at 8", Printed);
		Assert.Equal (20, Gems);
	}

	[Fact]
	public void TaskKeyWithFewerThanFourPartsIsRejected ()
	{
		ConfigLoaded ();
		// Three parts fall short of four, so the key is refused and the config's game id stays.
		Tasksetup.setMyTaskKey ("com.example.b_3_Unlock levels");
		Assert.Contains ("Toast: wrong task key..!", Printed);
		Assert.Equal ("com.example.othergame", PlayerPrefs.GetString ("currentgameid"));
	}

	// No task, then a new one after an earlier task was completed: the popup offers the new one.
	[Fact]
	public void TaskPopupWithoutATaskSaysSoAndOffersTheNextOne ()
	{
		ConfigLoaded ();
		// A "no" reward means no task; a completed status plus a new key brings the offer back.
		PlayerPrefs.SetString ("taskreward", "no");
		Tap ("TaskBtn", 1.2f);
		Tap ("TaskInstallBtn");
		Assert.Equal ("No Task to complete at this time.", Text ("TaskHeading"));
		Assert.False (Shown ("TaskCheckBtn"));
		Tap ("TaskCloseBtn");
		PlayerPrefs.SetString ("status2018", "completed");
		Tasksetup.setMyTaskKey ("com.example.newgame_3_Get it_New Games");
		Tap ("TaskInstallBtn");
		Assert.Equal ("Task to complete.", Text ("TaskHeading"));
		Assert.True (Shown ("TaskCheckBtn"));
		Assert.False (Shown ("NoTask"));
	}

	// The page ad without its image stays, unclickable; only its download strip hides.
	[Fact]
	public void PageAdWithoutItsImageHidesOnlyItsStrip ()
	{
		ConfigLoaded ();
		// Clearing the sprite after the config has loaded; the reload then shows the ad without
		// its image.
		GameConfigs2018.popupAdImg = null;
		Do ("load MenuPage");
		Run (0.5f);
		Assert.True (Shown ("PopupAd"));
		Assert.False (Find<Button> ("PopupAd").interactable);
		Assert.False (Shown ("DownloadStrip"));
	}

	[Fact]
	public void LoopsFromABadStringKeepTheValuesNotParsed ()
	{
		PellatoSongDataUI row = Row ("tune1");
		// 1.5 replaces the first value; "fast" fails, so it and everything after keep 1.15 and
		// 1.35, and the "2" is never applied.
		row.setMyLoops ("1.5|fast|2");
		Assert.Equal (new[] { 1.5f, 1.15f, 1.35f }, row.myloops);
	}

	[Theory]
	[InlineData ("", "", true, true)]
	[InlineData ("1", "", false, true)]
	[InlineData ("1", "1", false, false)]
	public void SongNeedsUpdateByItsStoredVersions (string sv, string dv, bool both, bool badge)
	{
		CatalogueRefreshed ();
		PellatoSongDataUI row = Row ("tune3");
		PlayerPrefs.SetString ("tune3sv", sv);
		PlayerPrefs.SetString ("tune3dv", dv);
		// Against server versions "1" and "1": empty stored versions make initData return true, a
		// stored "sv" alone keeps the badge, and both stored clear it.
		Assert.Equal (both, row.initData ("tune3", "1", "1"));
		Assert.Equal (!badge, row.isAllUpdated ());
		Assert.Equal (badge, row.transform.Find ("UpdateBadge").gameObject.activeSelf);
	}

	// Level 3 unlocked, the songs page open and the third song tapped: songs 1 to 3 are brought up to date.
	void UpdateToTheThirdSong ()
	{
		// Unlocking three levels makes tune3 tappable, and its tap starts updating songs 1 to 3 in
		// order.
		PlayerPrefs.SetInt ("Totallevelsunlocked", 3);
		Tap ("SongsBtn", 1.2f);
		TapAt (Row ("tune3").transform.position);
		Assert.Contains ("Toast: Updating Song..!", Printed);
	}

	[Fact]
	public void UpToDateSongsAreSkippedAndTheNextDownloaded ()
	{
		Until (() => PlayerPrefs.GetString ("tune1sv") == "2");
		UpdateToTheThirdSong ();
		Until (() => PlayerPrefs.GetString ("tune3sv") == "1");
		// tune1 was fetched before, so its file is requested once in the whole run while tune2 is
		// downloaded.
		Assert.Equal (1, Count ("GET http://s3.amazonaws.com/lanriren/piano/tune1.mp3"));
		Assert.True (File.Exists (Path.Combine (data, "tune2.mp3")));
	}

	[Fact]
	public void FailedDownloadMovesOnToTheNextSong ()
	{
		Until (() => PlayerPrefs.GetString ("tune1sv") == "2");
		// Every host resolves to port 1 on localhost, so each download fails and the run still
		// reaches tune3 without saving tune2's version.
		Environment.SetEnvironmentVariable ("GAME_HOSTS", "*=127.0.0.1:1");
		UpdateToTheThirdSong ();
		Until (() => Printed.Contains ("svneedUP and DownloadingNow=tune3"));
		Assert.False (PlayerPrefs.HasKey ("tune2sv"));
	}

	[Fact]
	public void NoInternetStopsTheDownloadsWithAToast ()
	{
		Until (() => PlayerPrefs.GetString ("tune1sv") == "2");
		Environment.SetEnvironmentVariable ("GAME_NETWORK", "none");
		// The reload starts the menu with no network, so the update stops at the toast before any
		// file is written.
		Do ("load MenuPage");
		Run (0.5f);
		UpdateToTheThirdSong ();
		Assert.Contains ("Toast: No Internet!", Printed);
		Assert.False (File.Exists (Path.Combine (data, "tune2.mp3")));
	}

	[Theory]
	[InlineData ("unlock_levels", "UnlockLevelsBtn", false)]
	[InlineData ("gems_big", "GemsBigBtn", true)]
	public void OnlyAOneTimeProductLocksItsButtonForGood (string product, string button, bool open)
	{
		// unlock_levels disables its button, even after a reload; gems_big can be bought again;
		// the small gems button is untouched either way.
		Prime31.GoogleIABManager.RaisePurchaseSucceeded (product);
		Assert.Equal (open, Find<Button> (button).interactable);
		Do ("load MenuPage");
		Run (0.5f);
		Assert.Equal (open, Find<Button> (button).interactable);
		Assert.True (Find<Button> ("GemsSmallBtn").interactable);
	}

	// A new install on the same account: the saved data (its "given" key too) is gone, the purchase is
	// not. The managers start again and restore it.
	[Fact]
	public void OwnedOneTimeProductIsRestoredAtStart ()
	{
		CatalogueRefreshed ();
		Run (0.1f); // the first start's inventory answer lands
		Prime31.GoogleIABManager.RaisePurchaseSucceeded ("unlock_all_songs");
		// Wiping the prefs and destroying the config object stand for a new install on the same
		// account.
		PlayerPrefs.DeleteAll ();
		UnityEngine.Object.Destroy (GameConfigs2018.mee.gameObject);
		Do ("load MenuPage");
		Run (0.5f);
		Assert.Contains ("Toast: Purchase restored..!", Printed);
		// The restored unlock_all_songs unlocks all four songs, turns ads off and disables its
		// button.
		Assert.Equal (4, PlayerPrefs.GetInt ("Totallevelsunlocked"));
		Assert.Equal ("true", PlayerPrefs.GetString ("NoAdsDone"));
		Assert.False (Find<Button> ("UnlockAllBtn").interactable);
	}

	[Theory]
	[InlineData ("gems_big", "Totaldiamonds", "220", true)]
	[InlineData ("unlock_levels", "BMXRACERLEVELLOCKS", "111111111111111", true)]
	[InlineData ("unlock_all_songs", "Totallevelsunlocked", "4", true)]
	[InlineData ("free_resumes", "freeResumesPurchased", "true", true)]
	[InlineData ("discount_pack", "BMXBIKEUNLOCKERSKEY", "11111", false)]
	public void PaidProductGrantsItsReward (string product, string key, string value, bool noAds)
	{
		CatalogueRefreshed ();
		Prime31.GoogleIABManager.RaisePurchaseSucceeded (product);
		Assert.Equal (value, Pref (key));
		// Every product but discount_pack also sets NoAdsDone to "true".
		Assert.Equal (noAds, PlayerPrefs.GetString ("NoAdsDone") == "true");
	}

	[Theory]
	[InlineData ("GemsBtn", "WatchVideoGemsBtn", "Totaldiamonds", "25", "Gems are added..")]
	[InlineData ("LivesBtn", "WatchVideoLivesBtn", "Totallives", "5", "Lives are added..")]
	public void WatchedVideoRewardsByItsType (string panel, string video, string key, string value, string toast)
	{
		Tap (panel, 1.2f);
		Tap (video);
		// The gems video adds 5 (20 to 25); the lives video sets lives to 5.
		Assert.Equal (value, Pref (key));
		Assert.Contains ("Toast: " + toast, Printed);
		Assert.False (Shown ("WatchVideoPop"));
	}

	[Fact]
	public void WrongPromoCodeIsRefused ()
	{
		// A level count beyond the catalogue is refused, and the unlocked count stays 1.
		Do ("send GameConfigs2018 onPromoCode levels_9");
		Assert.Contains ("Toast: Wrong promo code..!", Printed);
		Assert.Equal (1, PlayerPrefs.GetInt ("Totallevelsunlocked"));
	}

	[Fact]
	public void MenuNamesTheLastPlayedSong ()
	{
		PlayerPrefs.SetString ("lastsong", "tune3");
		Do ("load MenuPage");
		Run (0.5f);
		Assert.Equal ("Tune Three", Text ("MenuPage/SongName"));
	}

	[Fact]
	public void SavedStringListsKeepEachItemOnceAndIntListsEveryOne ()
	{
		// A key that was never saved reads back as an empty list.
		Assert.Empty (Zenritro_Utils.getFromSavedArray ("played", ""));
		Zenritro_Utils.addToSavedArray ("played", "tune1");
		Zenritro_Utils.addToSavedArray ("played", "tune1");
		Zenritro_Utils.addToSavedArray ("played", "tune2");
		Zenritro_Utils.addToSavedArray ("scores", 7);
		Zenritro_Utils.addToSavedArray ("scores", 7);
		Assert.Equal (new List<string> { "tune1", "tune2" }, Zenritro_Utils.getFromSavedArray ("played", ""));
		// String adds skip an item already saved, while int adds keep repeats, so 7 appears twice.
		Assert.Equal (new List<int> { 7, 7 }, Zenritro_Utils.getFromSavedArray ("scores", 0));
	}
}
