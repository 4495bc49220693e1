/*
 * Builds the menu scene in code. On the first call it also creates the persistent managers object
 * and the three prefabs the menu hands out later. It then lays out a camera, an event system and
 * one 720 by 1280 canvas holding the store page, the home page, the settings page, the bottom bar,
 * the info panels, the popups and the navigation object. Siblings made later draw over earlier
 * ones and take taps first, so the order of the calls sets the stacking. Most buttons are bound to
 * a component created right beside them. At the end MenuPage gets the bottom-bar buttons and the
 * prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

// Build scene 0 "MenuPage": what its scene file holds (objects, components, inspector values,
// button bindings) and the prefabs it uses. Positions are local pixels, the canvas centre at 0,0.
public static class MenuScene
{
	/// <summary>
	/// Filled only by Prefabs, which sets all three together. They stay in static fields so a later
	/// Build reuses them instead of making a second set.
	/// </summary>
	static GameObject toasterPrefab, soundsPagePrefab, soundsPrefab;

	public static void Build ()
	{
		// The managers object is only built while GameConfigs2018.mee is null, so coming back to
		// the menu adds no second copy as long as that static still holds the first one.
		if (GameConfigs2018.mee == null)
			Managers ();
		// Prefabs sets all three fields at once, so checking toasterPrefab alone is enough.
		if (toasterPrefab == null)
			Prefabs ();
		Camera cam = Add<Camera> ("UIcam");
		Add<EventSystem> ("EventSystem");
		Transform c = Add<Canvas> ("MenuCanvas", null, 360, 640, 720, 1280).transform;

		// As the canvas's first child this background draws under every page. MenuPage receives it
		// as menuBlackBg at the end.
		Image blackBg = Img ("MenuBlackBg", c, 0, 0, 720, 1280);
		blackBg.color = Color.black;
		// With raycasts off, the background never swallows a tap meant for something above it.
		blackBg.raycastTarget = false;

		// The task and store page, drawn under the menu and settings pages.
		StorePage store = Add<StorePage> ("TaskPage", c, 1000, 0, 720, 1280);
		// At x 1000 the page sits right of the visible half-width of 360, so it starts out of
		// view. The settings page and the songs page start at the same place.
		Transform t = store.transform;
		store.TaskPage = t;
		Tasksetup task = t.gameObject.AddComponent<Tasksetup> ();
		NewUI social = t.gameObject.AddComponent<NewUI> ();
		Txt ("TaskTitle", t, "TASKS & STORE", 0, 500, 400, 60);
		// The install button's own Text, found with GetComponentInChildren, becomes task.myText,
		// so the task can rewrite that label.
		task.myText = Btn ("TaskInstallBtn", t, "Get Reward Now..!", 0, 380, 500, 90, task.openPopupOfTask).GetComponentInChildren<Text> ();
		// The three labels are listed in the same order as the amounts 50, 30 and 20 below:
		// subscribe, like, follow.
		social.allTxts = new[] {
			Btn ("SubscribeBtn", t, "", -220, 250, 200, 90, social.Subscribe).GetComponentInChildren<Text> (),
			Btn ("LikeBtn", t, "", 0, 250, 200, 90, social.LikeGame).GetComponentInChildren<Text> (),
			Btn ("FollowBtn", t, "", 220, 250, 200, 90, social.Follow).GetComponentInChildren<Text> ()
		};
		social.socialAmountsLocal = new List<int> { 50, 30, 20 };
		// These six buttons are in the same order as configs.inappIds_All in Managers, and each
		// gets its position in the list as zeroBasedIndex.
		string[] products = { "GemsSmallBtn", "GemsBigBtn", "UnlockLevelsBtn", "UnlockAllBtn", "FreeResumesBtn", "DiscountBtn" };
		for (int i = 0; i < products.Length; i++) {
			// Two buttons per row: i % 2 picks the column (x -170 or 170) and i / 2 picks the row.
			// For example, i = 0 and 1 sit at y 100, i = 2 and 3 at y -20, and i = 4 and 5 at y
			// -140.
			Button b = Btn (products [i], t, "BUY", i % 2 == 0 ? -170 : 170, 100 - 120 * (i / 2), 300, 90);
			InappButtonLocker locker = b.gameObject.AddComponent<InappButtonLocker> ();
			locker.thisButton = b;
			locker.zeroBasedIndex = i;
			locker.priceText = b.GetComponentInChildren<Text> ();
			// Only the last product, DiscountBtn at index 5, is marked as the discount.
			locker.isDiscount = i == 5;
		}

		// The home page.
		MenuPage menu = Add<MenuPage> ("MenuPage", c, 0, 0, 720, 1280);
		Transform m = menu.transform;
		m.gameObject.AddComponent<Image> (); // a plain full-screen background, taking the taps over the pages beneath
		// AddComponent returns the Rotate, so GetComponent<Image> is needed to reach the image and
		// turn its raycasts off.
		Img ("Rays", m, 0, 300, 500, 500).gameObject.AddComponent<Rotate> ().GetComponent<Image> ().raycastTarget = false;
		Image disc = Img ("Disc", m, 0, 300, 300, 300);
		disc.raycastTarget = false;
		// The disc is handed itself as the object to spin.
		disc.gameObject.AddComponent<CdRotation> ().cdObject = disc.gameObject;
		menu.songNameTxt = Txt ("SongName", m, "", 0, 100, 600, 60);
		Button play = Btn ("PlayBtn", m, "PLAY", 0, 0, 300, 110, menu.PlayBtn);
		// The play button gets a second listener, so one click both starts play and runs the
		// button animation.
		play.onClick.AddListener (play.gameObject.AddComponent<ButtonAnimation> ().ButtonClick);
		// These three buttons have no listener yet. They are bound further down, once
		// NavigateButtons exists.
		Button levelsBtn = Btn ("LevelsBtn", m, "LEVELS", -240, -140, 150, 100);
		Button lbBtn = Btn ("LeaderboardBtn", m, "RANKS", -80, -140, 150, 100);
		// The label starts empty because it is later given to NavigateButtons as AvailableLives.
		Button livesBtn = Btn ("LivesBtn", m, "", 80, -140, 150, 100);
		Btn ("TaskBtn", m, "TASK", 240, -140, 150, 100, menu.TaskBtn);
		Button more = Btn ("MoreGamesBtn", m, "MORE GAMES", -240, -270, 150, 100);
		// A small badge with its own text sits in the top-right corner of the button. It is passed
		// as mGamesLabel.
		Image mgLabel = Img ("MgCount", more.transform, 60, 40, 40, 40);
		Txt ("Text", mgLabel.transform, "", 0, 0, 40, 40);
		On<Zenritro_ActionsForAllPrefabs> (more, a => a.MoreGames).mGamesLabel = mgLabel.gameObject;
		Button gift = Btn ("GiftBtn", m, "GIFT", -80, -270, 150, 100);
		On<Zenritro_ActionsForAllPrefabs> (gift, a => a.GiftAction).giftBox = gift.gameObject;
		LevelScene.Video (Btn ("WatchVideoBtn", m, "FREE COINS", 80, -270, 150, 100), GTARewardType.videoRewardCoins);
		// This button is built with a null label. On returns the new popupAdForEveryPage so the
		// download strip can be hung under it.
		popupAdForEveryPage popupAd = On<popupAdForEveryPage> (Btn ("PopupAd", m, null, 240, -270, 150, 100), a => a.gotoPopupAd);
		Img ("DownloadStrip", popupAd.transform, 0, -40, 150, 20);
		// The whole group, not only the delete button, goes to MenuPage as deleteChacheBtn at the
		// end.
		GameObject editor = Make ("EditorTools", m, 0, -400, 400, 100);
		Btn ("DeleteCacheBtn", editor.transform, "DELETE CACHE", -100, 0, 180, 80, menu.DeleteCacheForEditor);
		Toggle editorToggle = Img ("EditorToggle", editor.transform, 100, 0, 80, 80).gameObject.AddComponent<Toggle> ();
		Txt ("Text", editorToggle.transform, "EDITOR", 0, 0, 80, 80);
		// The listener drops the bool it receives and passes the toggle itself, so
		// OnChangeEditorMode reads the state from the toggle.
		editorToggle.onValueChanged.AddListener (on => menu.OnChangeEditorMode (editorToggle));

		// The settings page.
		SettingPage settings = Add<SettingPage> ("SettingsPage", c, 1000, 0, 720, 1280);
		// The settings page is created after the store page at the same x, so it draws over it.
		Transform s = settings.transform;
		s.gameObject.AddComponent<Image> (); // the same background
		settings.SettingsPage = s;
		Txt ("SettingsTitle", s, "SETTINGS", 0, 500, 400, 60);
		Button sign = Btn ("SignInBtn", s, "Sign In", 0, 300, 300, 90);
		// The button's label is passed as googleSignObj, which lets the sign-in action rewrite it.
		On<Zenritro_ActionsForAllPrefabs> (sign, a => a.GoogleSignInAndOut).googleSignObj = sign.GetComponentInChildren<Text> ();
		Button rate = Btn ("RateBtn", s, "RATE", 0, 180, 300, 90);
		On<Zenritro_ActionsForAllPrefabs> (rate, a => a.RateGame).rateObj = rate.gameObject;
		On<Zenritro_ActionsForAllPrefabs> (Btn ("ShareBtn", s, "SHARE", 0, 60, 300, 90), a => a.ShareNow);
		On<Zenritro_ActionsForAllPrefabs> (Btn ("PromoBtn", s, "PROMO CODE", 0, -60, 300, 90), a => a.OpenPromoCode);
		On<Zenritro_QuickTools> (Btn ("FbLoginBtn", s, "FACEBOOK", 0, -180, 300, 90), a => a.FBLogin).thisPageType = AdsPageType.none;
		Button buy = Btn ("TestBuyBtn", s, "0", 0, -300, 300, 90);
		// The "0" label becomes buyText, so the action can write into it.
		On<Zenritro_ActionsForAllPrefabs> (buy, a => a.BUY).buyText = buy.GetComponentInChildren<Text> ();

		// The bottom bar and the gems counter.
		Button home = Btn ("HomeBtn", c, "HOME", -240, -560, 200, 120, menu.HomeBtn);
		Button songs = Btn ("SongsBtn", c, "SONGS", 0, -560, 200, 120, menu.SongsBtn);
		Button settingsBtn = Btn ("SettingsBtn", c, "SETTINGS", 240, -560, 200, 120, menu.SettingBtn);
		// The gems button's label starts empty and is given to NavigateButtons as
		// AvailableDiamonds.
		Button gems = Btn ("GemsBtn", c, "", 220, 580, 240, 80);

		// The info panels over the dim background.
		Image dim = Img ("BlackBg", c, 0, 0, 720, 1280);
		// This 70% black layer comes after the pages and the bottom bar, so it covers them. It
		// only sits under the info panels created next, and NavigateButtons gets it as _blackBg.
		dim.color = new Color (0, 0, 0, 0.7f);
		// The info panels start at y 1500, above the canvas's top edge at 640, so none is visible
		// at first.
		Transform levels = Img ("LevelsPanel", c, 0, 1500, 640, 900).transform;
		levels.gameObject.AddComponent<LevelsInfo> ();
		Txt ("LevelsTitle", levels, "LEVELS", 0, 380, 400, 60);
		Transform lb = Img ("LeaderboardPanel", c, 0, 1500, 640, 900).transform;
		On<Zenritro_ActionsForAllPrefabs> (Btn ("ShowLeaderboardBtn", lb, "LEADERBOARD", 0, 100, 400, 90), a => a.showLB);
		On<Zenritro_ActionsForAllPrefabs> (Btn ("ShowAchievementsBtn", lb, "ACHIEVEMENTS", 0, -50, 400, 90), a => a.showAch);
		Livespage lives = Img ("LivesPanel", c, 0, 1500, 640, 900).gameObject.AddComponent<Livespage> ();
		// Entry 1 matches the "5 LIVES: 10 GEMS" label and entry 2 the "10 LIVES: 20 GEMS" one.
		// The buttons pass 1, 2 and 3, so index 0 is never passed from here.
		lives.Assignvalues = new[] { 0, 5, 10, 0 };
		lives.Diamondvalues = new[] { 0, 10, 20, 0 };
		Transform l = lives.transform;
		Btn ("Lives1Btn", l, "5 LIVES: 10 GEMS", 0, 200, 400, 90, () => lives.PurchaseLives (1));
		Btn ("Lives2Btn", l, "10 LIVES: 20 GEMS", 0, 80, 400, 90, () => lives.PurchaseLives (2));
		Btn ("LivesPackBtn", l, "LIVES PACK", 0, -40, 400, 90, () => lives.PurchaseLives (3));
		LevelScene.Video (Btn ("WatchVideoLivesBtn", l, "FREE LIVES", 0, -160, 400, 90), GTARewardType.videorewardlives);
		Diamondpage diamonds = Img ("GemsPanel", c, 0, 1500, 640, 900).gameObject.AddComponent<Diamondpage> ();
		// These are the same three values the in-level gems shop uses.
		diamonds.Diamondsvalues = new[] { 0, 50, 200 };
		Transform g = diamonds.transform;
		diamonds.myDiamonds = Txt ("MyGems", g, "", 0, 330, 400, 60);
		Btn ("GemsPack1Btn", g, "50 GEMS", 0, 200, 400, 90, () => diamonds.PurchaseGems (0));
		Btn ("GemsPack2Btn", g, "200 GEMS", 0, 80, 400, 90, () => diamonds.PurchaseGems (1));
		Btn ("GemsTaskBtn", g, "FREE GEMS TASK", 0, -40, 400, 90, diamonds.PurchaseGemsFromTask);
		LevelScene.Video (Btn ("WatchVideoGemsBtn", g, "FREE GEMS", 0, -160, 400, 90), GTARewardType.videorewarddiamonds);

		// The popups (each hides itself on Awake, or starts hidden).
		Image taskPopup = Img ("TaskPopup", c, 0, 0, 600, 700);
		// The task popup's parts are wired into the Tasksetup on the store page, so the store's
		// install button and this popup share one component.
		task.popupOfTask_L = taskPopup;
		task.headingTxt_L = Txt ("TaskHeading", taskPopup.transform, "", 0, 280, 500, 60);
		task.myIcon_L = Img ("TaskIcon", taskPopup.transform, 0, 120, 150, 150);
		task.keywordOfTask_L = Txt ("TaskKeyword", taskPopup.transform, "", 0, 0, 500, 60);
		task.noTask_L = Img ("NoTask", taskPopup.transform, 0, -100, 300, 80);
		// The no-task image starts hidden, and so does the popup itself, once all its parts are
		// wired.
		task.noTask_L.gameObject.SetActive (false);
		task.checkStatus_L = Btn ("TaskCheckBtn", taskPopup.transform, "Go to PlayStore", 0, -200, 300, 90, task.onDownLoadCheckClick);
		Btn ("TaskCloseBtn", taskPopup.transform, "X", 250, 300, 80, 80, task.closePopup);
		taskPopup.gameObject.SetActive (false);

		DiscountPopup giftPopup = Img ("GiftPopup", c, 0, 0, 600, 800).gameObject.AddComponent<DiscountPopup> ();
		Transform gp = giftPopup.transform;
		giftPopup.messageTxt = Txt ("GiftMessage", gp, "", 0, 300, 500, 100);
		// The gift popup reuses the NewUI methods on the store page, so subscribe, like and follow
		// run the same code from both places.
		giftPopup.subscribeBtn = Btn ("GiftSubscribeBtn", gp, "SUBSCRIBE", 0, 150, 400, 90, social.Subscribe);
		giftPopup.likeBtn = Btn ("GiftLikeBtn", gp, "LIKE", 0, 40, 400, 90, social.LikeGame);
		giftPopup.followBtn = Btn ("GiftFollowBtn", gp, "FOLLOW", 0, -70, 400, 90, social.Follow);
		On<Zenritro_ActionsForAllPrefabs> (Btn ("GiftBuyBtn", gp, "UNLOCK ALL AT A DISCOUNT", 0, -200, 400, 90), a => a.BUYDISC);
		Btn ("GiftCloseBtn", gp, "X", 250, 350, 80, 80, giftPopup.Close);

		FeedBackPopup feedback = Img ("FeedbackPopup", c, 0, 0, 600, 700).gameObject.AddComponent<FeedBackPopup> ();
		Transform f = feedback.transform;
		feedback.HeadLine = Txt ("FeedbackHeadline", f, "", 0, 280, 500, 60);
		feedback.Description = Txt ("FeedbackDescription", f, "", 0, 150, 500, 120);
		feedback.feedBackText = Txt ("FeedbackText", f, "", 0, 0, 500, 120);
		feedback.Buttons = new[] {
			Btn ("FeedbackSendBtn", f, "SEND", 0, -200, 300, 90, feedback.FeedBackNow),
			Btn ("FeedbackCloseBtn", f, "X", 250, 300, 80, 80, feedback.Close)
		};

		WatchVideoPop watchPop = Img ("WatchVideoPop", c, 0, 0, 600, 500).gameObject.AddComponent<WatchVideoPop> ();
		watchPop.descriptionTxt = Txt ("WatchVideoText", watchPop.transform, "", 0, 120, 500, 120);
		Btn ("WatchDoubleBtn", watchPop.transform, "WATCH", 0, -100, 300, 90, watchPop.WatchAndEarnDouble);
		Btn ("WatchPopCloseBtn", watchPop.transform, "X", 250, 200, 80, 80, watchPop.CloseMe);

		// Touch particles come after every page and popup, so they draw on top.
		LevelScene.TouchParticles (c, cam);

		// The canvas's last child, so MenuPage.Start (which makes the sound source) runs before NavigateButtons.Start.
		NavigateButtons nav = Make ("Navigation", c).AddComponent<NavigateButtons> ();
		// The four panels themselves are passed in the _...InfoBtn fields, so NavigateButtons gets
		// the panels, not the buttons that open them.
		nav._levelSInfoBtn = levels.gameObject;
		nav._lbInfoBtn = lb.gameObject;
		nav._livesInfoBtn = l.gameObject;
		nav._diamondInfoBtn = g.gameObject;
		nav._blackBg = dim.gameObject;
		nav.AvailableDiamonds = gems.GetComponentInChildren<Text> ();
		nav.AvailableLives = livesBtn.GetComponentInChildren<Text> ();
		nav.Cam = cam;
		// The open buttons made earlier are bound now that the NavigateButtons component exists.
		levelsBtn.onClick.AddListener (nav._levelSInfoOpen);
		lbBtn.onClick.AddListener (nav._lbInfoOpen);
		livesBtn.onClick.AddListener (nav._livesInfoOpen);
		gems.onClick.AddListener (nav._diamondInfoOpen);
		// At x 250, y 400 each close button sits near the top-right corner of its 640 by 900
		// panel, whose half-sizes are 320 and 450.
		Btn ("LevelsCloseBtn", levels, "X", 250, 400, 80, 80, nav._levelSInfoClose);
		Btn ("LeaderboardCloseBtn", lb, "X", 250, 400, 80, 80, nav._lbInfoClose);
		Btn ("LivesCloseBtn", l, "X", 250, 400, 80, 80, nav._livesInfoClose);
		Btn ("GemsCloseBtn", g, "X", 250, 400, 80, 80, nav._diamondInfoClose);

		menu._menuPage = m;
		menu.menuBlackBg = blackBg.gameObject;
		menu.UIcam = cam;
		menu.Home = home.gameObject;
		menu.songs = songs.gameObject;
		menu.Settings = settingsBtn.gameObject;
		menu.Gemsbtn = gems.gameObject;
		// The whole editor-tools group is passed here.
		menu.deleteChacheBtn = editor;
		// The three prefabs come from the static fields, which are filled either by this call or
		// by an earlier one.
		menu.toasterRef = toasterPrefab;
		menu.soundsPageRef = soundsPagePrefab;
		menu.soundAndSongsRef = soundsPrefab;
	}

	// The persistent managers object, with the quit popup and the log viewer as children.
	static void Managers ()
	{
		// The managers object is built once and holds the configs, the ad, purchase, social and
		// notification components, the log viewer and the quit popup.
		GameConfigs2018 configs = Add<GameConfigs2018> ("GameConfigs2018");
		GameObject go = configs.gameObject;
		// The six ids are in the same order as the six product buttons on the store page. The
		// one-time list is a subset of three of them.
		configs.inappIds_All = new[] { "gems_small", "gems_big", "unlock_levels", "unlock_all_songs", "free_resumes", "discount_pack" };
		configs.inappIds_Buy_OneTimeOnly = new[] { "unlock_levels", "unlock_all_songs", "free_resumes" };
		configs.videoRewardCoinsToAdd = 10;
		configs.ThisGameCategory = GameConfigs2018.GameCategory.Tapping;
		go.AddComponent<Zenritro_IABManager> ();
		go.AddComponent<Zenritro_AdmobManager> ();
		go.AddComponent<Zenritro_UnityAdsManager> ();
		go.AddComponent<Zenritro_FbManager> ();
		// The ten numbers 1 to 10 are given to the achievements component as its levels.
		go.AddComponent<Zenritro_GPGManager> ().unlockAchievementsInThisLevel = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
		go.AddComponent<PushNotificator> ();
		go.AddComponent<Zenritro_Utils2018> ();
		Add<Reporter> ("Reporter", go.transform).gameObject.AddComponent<ReporterGUI> ();

		// The quit popup draws over the menu.
		ExitNewUI exit = Add<ExitNewUI> ("ExitPopup", go.transform, 360, 640, 720, 1280);
		// A canvas of its own with sorting order 1 sorts above the menu canvas, which is left at
		// the default 0.
		exit.gameObject.AddComponent<Canvas> ().sortingOrder = 1;
		configs.exitAdMee = exit;
		// Portrait uses no name suffix, the field letter "P" and images 1 and 2. Landscape uses
		// "L" for both and images 3 and 4. Only the portrait panel starts shown.
		exit.portrateImg = ExitPanel (exit, "", "P", 1);
		exit.landscape = ExitPanel (exit, "L", "L", 3);
		exit.landscape.gameObject.SetActive (false);
	}

	/// <summary>
	/// Set assigns each part by a member name built from field and img. With field "P" and img 1
	/// the names are headLineP, img1, img2, btnYP, btnNP and mgCloseP. Both panels bind the same
	/// OnClickImg1 and OnClickImg2. The close button and NO both call OnNoClick.
	/// </summary>
	static Image ExitPanel (ExitNewUI exit, string suffix, string field, int img)
	{
		Image panel = Img ("ExitPanel" + field, exit.transform, 0, 250, 640, 600);
		Transform p = panel.transform;
		Set (exit, "headLine" + field, Txt ("ExitHeadline" + suffix, p, "", 0, 250, 500, 60));
		Set (exit, "img" + img, Btn ("ExitImg" + img, p, null, -150, 100, 200, 200, exit.OnClickImg1).GetComponent<Image> ());
		Set (exit, "img" + (img + 1), Btn ("ExitImg" + (img + 1), p, null, 150, 100, 200, 200, exit.OnClickImg2).GetComponent<Image> ());
		Set (exit, "btnY" + field, Btn ("QuitYesBtn" + suffix, p, "YES", -150, -70, 250, 80, exit.OnYesClick));
		Set (exit, "btnN" + field, Btn ("QuitNoBtn" + suffix, p, "NO", 150, -70, 250, 80, exit.OnNoClick));
		Set (exit, "mgClose" + field, Btn ("MgCloseBtn" + suffix, p, "X", 270, 250, 80, 80, exit.OnNoClick));
		return panel;
	}

	// Prefabs: the toaster, the songs page (with its row) and the sounds and songs object.
	static void Prefabs ()
	{
		Toaster toaster = Add<Toaster> ("Toaster", null, 360, 640, 720, 1280);
		// The toaster gets its own canvas, so a copy can draw wherever it is spawned.
		toaster.gameObject.AddComponent<Canvas> ();
		toaster.toastObj = Img ("Toast", toaster.transform, 0, -400, 600, 100);
		toaster.toastObj.color = new Color (0, 0, 0, 0.8f);
		// With raycasts off the toast never blocks taps beneath it.
		toaster.toastObj.raycastTarget = false;
		toaster.toastTxt = Txt ("ToastText", toaster.toastObj.transform, "", 0, 0, 580, 90);
		toasterPrefab = toaster.gameObject;
		EngineHost.MakePrefab (toasterPrefab);

		// The song row is built with no parent and turned into a prefab. The songs page gets it as
		// songOriginalui below.
		Image rowImg = Img ("songOriginalui", null, 0, 0, 640, 140);
		PellatoSongDataUI row = rowImg.gameObject.AddComponent<PellatoSongDataUI> ();
		Transform r = row.transform;
		// The Button lives on the row itself and uses the row image as its target graphic, so a
		// tap anywhere on the row calls clickOnThis.
		Button rowBtn = row.gameObject.AddComponent<Button> ();
		rowBtn.targetGraphic = rowImg;
		rowBtn.onClick.AddListener (row.clickOnThis);
		// The lock and unlock icons share one spot, so only one is meant to show at a time.
		row.Lockset = Img ("Lockset", r, -270, 0, 60, 60).gameObject;
		row.Unlockset = Img ("Unlockset", r, -270, 0, 60, 60).gameObject;
		Set (row, "songNameTxt", Txt ("SongNameText", r, "", -60, 30, 300, 40));
		row.myHighScore = Txt ("HighScore", r, "", -60, -20, 300, 30);
		row.Stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
			row.Stars [i] = Img ("Star" + (i + 1), r, 140 + 45 * i, 30, 40, 40).gameObject;
		Set (row, "needToUpdateImg", Img ("UpdateBadge", r, 290, 40, 50, 30));
		Set (row, "editLevel", Img ("EditLevel", r, 290, -40, 50, 30));
		// The bar and its text are children of the background, so hiding progressBarParent hides
		// all three.
		Image progressBg = Img ("ProgressBarBg", r, 100, -45, 300, 20);
		Set (row, "progressBarParent", progressBg);
		Set (row, "progressBar", Img ("ProgressBar", progressBg.transform, 0, 0, 300, 20));
		Set (row, "progressTxt", Txt ("ProgressTxt", progressBg.transform, "", 0, -20, 300, 20));
		row.shareToUnlockImg = Btn ("ShareToUnlock", r, "SHARE", 230, 0, 100, 60, row.shareNow).GetComponent<Image> ();
		EngineHost.MakePrefab (row.gameObject);

		// The songs page sits inside its own SoundsCanvas. The canvas, not the page, becomes the
		// prefab and carries DontDistroyThis.
		SoundsPage sounds = Add<SoundsPage> ("SoundsPage", Add<Canvas> ("SoundsCanvas", null, 360, 640, 720, 1280).transform, 1000, 0, 720, 1280);
		Transform sp = sounds.transform;
		sp.parent.gameObject.AddComponent<DontDistroyThis> ();
		sounds._soundsPage = sp;
		sounds._Thiscanvas = sp.parent.GetComponent<Canvas> ();
		sounds._Allsongslist = new List<GameObject> ();
		sounds.songOriginalui = row.gameObject;
		// RowLayout stacks the song rows added under this object, 150 pixels apart.
		sounds.songsParent = Add<RowLayout> ("SongsList", sp, 0, 380, 640, 140).transform;
		Btn ("SongsHomeBtn", sp, "HOME", -250, 560, 180, 90, sounds.Homeclicked);
		Button unlockAll = Btn ("UnlockAllSongsBtn", sp, "UNLOCK ALL", 150, 560, 300, 90);
		Unlockallsongs unlocker = unlockAll.gameObject.AddComponent<Unlockallsongs> ();
		// One Unlockallsongs component serves both this button and the popup's BUY button.
		unlockAll.onClick.AddListener (unlocker.Purchaseallsongs);
		sounds._unlockallbtn = unlockAll.transform;
		Image popup = Img ("UnlockAllPopup", sp, 0, 0, 600, 500);
		sounds._unlockallpopup = popup.transform;
		sounds._Unlocktext = Txt ("UnlockText", popup.transform, "", 0, 120, 500, 120);
		Btn ("UnlockPopupBuyBtn", popup.transform, "BUY", 0, -100, 300, 90, unlocker.Purchaseallsongs);
		Btn ("UnlockPopupCloseBtn", popup.transform, "X", 250, 200, 80, 80, sounds.Closeunlockallpopup);
		soundsPagePrefab = sp.parent.gameObject;
		EngineHost.MakePrefab (soundsPagePrefab);

		ZenritroGameAudioSource audio = Add<ZenritroGameAudioSource> ("SoundAndSongs");
		audio.gameObject.AddComponent<SongsServerUpdates> ();
		// Five AudioSources sit on one object. mySource is left without a clip here.
		audio.dingSound = Source (audio);
		audio.clapsSound = Source (audio);
		audio.bgsound = Source (audio);
		audio.buttonSound = Source (audio);
		audio.mySource = Source (audio);
		// The menu music is the bundled first song; it also stands in for the missing sound effects.
		audio.bgsound.clip = audio.buttonSound.clip = audio.dingSound.clip = audio.clapsSound.clip = Resources.Load<AudioClip> ("tune1");
		soundsPrefab = audio.gameObject;
		// The audio object is made into a prefab only after its clips are set.
		EngineHost.MakePrefab (soundsPrefab);
	}

	static AudioSource Source (Component owner)
	{
		AudioSource s = owner.gameObject.AddComponent<AudioSource> ();
		// With playOnAwake off, no source starts when a copy of the prefab is created.
		s.playOnAwake = false;
		return s;
	}

	// Adds T to the button's object and binds the click to one of its methods.
	static T On<T> (Button b, Func<T, UnityAction> click) where T : Component
	{
		// click receives the new component and returns the method to bind. For example, a =>
		// a.MoreGames binds the MoreGames method of the component just added.
		T c = b.gameObject.AddComponent<T> ();
		b.onClick.AddListener (click (c));
		return c;
	}
}

// Stands in for Unity's VerticalLayoutGroup on the song list: active children stacked downwards.
public class RowLayout : MonoBehaviour
{
	/// <summary>
	/// Runs every frame, after Update. Inactive children are skipped and take no slot. For example,
	/// with A active, B inactive and C active, A lands at y 0 and C at -150.
	/// </summary>
	void LateUpdate ()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild (i).gameObject.activeSelf)
				transform.GetChild (i).localPosition = new Vector3 (0, -150 * n++, 0);
	}
}
