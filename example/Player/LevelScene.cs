using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

// Build scene 1 "Level 1": the play area, the game UI and the editor parts, with the tile prefab.
// Positions are local pixels, the canvas centre at 0,0. The song comes from the menu
// (SoundsPage.currentPlayingSongUI) and plays on the persistent ZenritroGameAudioSource.
public static class LevelScene
{
	public static void Build ()
	{
		Camera cam = Add<Camera> ("Main Camera");
		Add<EventSystem> ("EventSystem");
		Transform c = Add<Canvas> ("GameCanvas", null, 360, 640, 720, 1280).transform;
		// Made first for the bindings below, moved last at the end: its Awake needs GamePlayUI.mee.
		RenlatiaCanvasPlayArea area = Add<RenlatiaCanvasPlayArea> ("PlayArea", c, 0, 0, 720, 1280);
		area.gameObject.AddComponent<RenlatiaEditorAndSaver> ();

		// The spectrum bars (the editor turns their peaks into tiles), behind everything.
		balutmspectrum spectrum = Add<balutmspectrum> ("Spectrum", c, 0, -490, 720, 300);
		spectrum.graphArea = spectrum.gameObject;
		spectrum.parentUI = Pic ("Bars", spectrum.transform, 0, 0, 720, 300);
		spectrum.copyObj = Pic ("Bar", null, 0, 0, 1, 2).gameObject;
		EngineHost.MakePrefab (spectrum.copyObj);
		spectrum.heartBeat = Pic ("HeartBeat", spectrum.transform, 300, 100, 40, 40, false);
		spectrum.noiseImg = Pic ("Noise", spectrum.transform, -300, 100, 40, 40, false);
		spectrum.maxScaleForUI = 50;

		// Wrong-tap lanes (faded out by dummyBluePrint) and "BGG", the band under them that taps the next tile.
		Transform lanes = Make ("Lanes", c).transform;
		Img ("BGG", lanes, 0, -515, 720, 250).color = Color.black;
		for (int i = 0; i < 4; i++)
			Img ("Lane" + (i + 1), lanes, -300 + 200 * i, 125, 200, 1030).gameObject.AddComponent<dummyBluePrint> ();

		// The tiles: lanes at x -399, -199, 1.4 and 201 in the container, the hit line 150 above the screen's bottom.
		// A tile's pivot is its bottom left corner, so it starts at its time and reaches to the next.
		Transform tiles = Make ("Tiles", c, 0, -640).transform;
		Image hitLine = Pic ("HitLine", tiles, 0, 150, 800, 4);
		hitLine.color = Color.red;
		GameObject container = Make ("TileContainer", tiles, 0, 150);
		Button start = Btn ("StartTile", container.transform, "START", 1.4f, 0, 200, 320, area.startGameOnClick);
		start.GetComponent<RectTransform> ().pivot = Vector2.zero;

		Image tile = Img ("Tile", null, 0, 0, 200, 320);
		UIBarBluePrint bar = tile.gameObject.AddComponent<UIBarBluePrint> ();
		bar.myImg = tile;
		bar.startTxt = Txt ("TimeText", tile.transform, "");
		bar.Overlapimage = Pic ("Overlay", tile.transform, 0, 0, 200, 320, false);
		tile.rectTransform.pivot = bar.Overlapimage.rectTransform.pivot = Vector2.zero;
		bar.Thumbeffect = Pic ("Thumb", tile.transform, 0, 0, 100, 100, false);
		bar.Maineffect = Pic ("HoldEffect", tile.transform, 0, 0, 200, 320, false).gameObject;
		EngineHost.MakePrefab (tile.gameObject);
		Image dot = Pic ("ClickDot", null, 0, 0, 20, 20);
		dot.gameObject.AddComponent<clickdots> ();
		EngineHost.MakePrefab (dot.gameObject);

		area.tileContainer = container;
		area.UiTilesBluePrint = tile.gameObject;
		area.dotRef = dot.gameObject;
		area.poolMaxCount = 8;
		area.redLineForHitLIne = (RectTransform)hitLine.transform;
		area.redLineText = Txt ("HitLineText", hitLine.transform, "", -300, 20);
		area.highliterImg = Pic ("Highlighter", container.transform, 0, 0, 200, 320, false);
		area.highliterImg.rectTransform.pivot = Vector2.zero;
		area.startTileForGamePlay = start.GetComponent<Image> ();
		area.myUICam = cam;
		area.defaultTileColor = start.GetComponent<Image> ().color = new Color (0.1f, 0.1f, 0.1f);
		area.FadeTileColor = new Color (0.6f, 0.6f, 0.6f);
		area.shockTileColor = Color.red;
		area.defaultHighLighterColor = new Color (0, 0.8f, 1);
		area.lineTileForLongerTiles = Spr ("LongTile", 200, 700);

		// The editor parts: pitch and seek sliders, save button, current time.
		Transform editor = Make ("EditorPanel", c, 0, 560).transform;
		Slider pitch = Img ("PitchSlider", editor, 0, 40, 600, 40).gameObject.AddComponent<Slider> ();
		pitch.maxValue = 2;
		pitch.value = 1;
		pitch.onValueChanged.AddListener (v => area.onPichChanged ());
		pitch.gameObject.SetActive (false);
		area.pitchChanger = pitch;
		Image seek = Img ("SeekSlider", editor, 0, -20, 600, 40);
		PointerEvents drag = seek.gameObject.AddComponent<PointerEvents> ();
		drag.down.AddListener (spectrum.OnDraggingSlider);
		drag.up.AddListener (spectrum.OnEndDraggingSlider);
		spectrum.focusSlider = seek.gameObject.AddComponent<Slider> ();
		spectrum.focusSlider.onValueChanged.AddListener (v => spectrum.onSliderChange ());
		spectrum.tingLeveler = Add<Slider> ("TingLeveler", editor, 0, -70, 600, 20);
		spectrum.tingLeveler.onValueChanged.AddListener (v => spectrum.onTingLevelChanged ());
		area.saveButton = Btn ("SaveButton", editor, "SAVE", 250, -90, 160, 60, area.onSaveButtonClick);
		Txt ("currentTimeTxt", editor, "0.00", -250, -90);

		// The game UI: counter, stars, popups and pages (GamePlayUI hides them on Awake).
		GamePlayUI ui = Add<GamePlayUI> ("GameUI", c, 0, 0, 720, 1280);
		Transform u = ui.transform;
		ui.inGameCounter = Txt ("InGameCounter", u, "0", 0, 580, 200, 80);
		ui._Starsetanim = Add<Animator> ("Starset", u, 0, 500, 300, 60);
		for (int i = 0; i < 3; i++)
			Pic ("Star" + (i + 1), ui._Starsetanim.transform, -80 + 80 * i, 0, 60, 60);
		ui.coolPop = Pic ("CoolPop", u, 0, 300, 300, 100);
		Txt ("Text", ui.coolPop.transform, "COOL");
		ui.Bonustextobj = Txt ("BonusText", u, "", 0, 400).gameObject;
		ui.Phraseset = Pic ("Phrase", u, 0, 200, 400, 120, false);
		ui.Allphraseimgs = new[] { Spr ("Great", 300, 100), Spr ("Awesome", 400, 120), Spr ("Perfect", 350, 110) };
		ui.Clapset = Pic ("Clapset", u, 0, 0, 400, 200).gameObject;
		ui.Paperblast = Pic ("Paperblast", u, 0, 100, 720, 600).gameObject;
		Hide (ui.Bonustextobj, 1);
		Hide (ui.Phraseset.gameObject, 1.5f);
		Hide (ui.Clapset, 2);
		Hide (ui.Paperblast, 1.5f);
		ui.Particleset = Pic ("Particleset", u, 0, 0, 720, 1280).gameObject;
		ui.lockForAllPopupsBG = Img ("PopupsLock", u, 0, 0, 720, 1280);
		ui.lockForAllPopupsBG.color = new Color (0, 0, 0, 0.6f);

		// The pre-fail popup: high-score gap, 5-tick countdown, resume with gems or a video.
		ui.failPopup = Img ("PreFailPopup", u, 0, 0, 600, 700);
		Transform f = ui.failPopup.transform;
		ui.needForHighScore = Txt ("NeedForHighScore", f, "", 0, 250, 500, 100);
		ui.timerCircle = Pic ("TimerCircle", f, 0, 80, 200, 200);
		ui.timerCounterlf = Txt ("TimerText", ui.timerCircle.transform, "0");
		ui.mydiamonds = Txt ("MyGemsText", f, "", 0, -60);
		Button resume = Btn ("ResumeGemsBtn", f, "RESUME", -150, -180, 260, 100, ui.Spendcoinsforresume);
		ui.currentPLFCoinsTxt = Txt ("ResumeCostText", resume.transform, "5", 0, -35);
		Video (Btn ("ResumeVideoBtn", f, "WATCH VIDEO", 150, -180, 260, 100), GTARewardType.fullhealthresume);
		Btn ("NoThanksBtn", f, "NO THANKS", 0, -300, 260, 80, ui.Showlevlefailpage);

		ui.Levelfailpage = Img ("LevelFailPage", u, 0, 0, 640, 1000).gameObject;
		Transform lf = ui.Levelfailpage.transform;
		Txt ("FailTitle", lf, "LEVEL FAILED", 0, 420);
		ui.Score = Txt ("FailScore", lf, "", 0, 300);
		ui.Bestscore = Txt ("FailBest", lf, "", 0, 230);
		ui.Stars = Stars ("FailStar", lf);
		Btn ("FailMenuBtn", lf, "MENU", -150, -100, 250, 100, ui.Gotomenu);
		Btn ("FailRetryBtn", lf, "RETRY", 150, -100, 250, 100, ui.Retryclicked);
		ui.Sharebutton1 = Share ("ShareBtn1", lf);
		Button unlock = Btn ("UnlockLevelsBtn", lf, "UNLOCK ALL", 0, -360, 300, 90);
		unlock.onClick.AddListener (unlock.gameObject.AddComponent<Unlockallsongs> ().Purchaseallsongs);
		ui.Unlockalllevelsbtn = unlock.gameObject;

		ui.Levelcomplete = Img ("LevelCompletePage", u, 0, 0, 640, 1000).gameObject;
		Transform lc = ui.Levelcomplete.transform;
		Txt ("CompleteTitle", lc, "LEVEL COMPLETE", 0, 420);
		ui.LcScore = Txt ("LcScore", lc, "", 0, 300);
		ui.LcBestscore = Txt ("LcBest", lc, "", 0, 230);
		ui.LcStars = Stars ("LcStar", lc);
		Btn ("LcMenuBtn", lc, "MENU", -150, -100, 250, 100, ui.Gotomenu);
		Btn ("LcRetryBtn", lc, "NEXT", 150, -100, 250, 100, ui.Retryclicked);
		ui.Sharebutton2 = Share ("ShareBtn2", lc);

		// Escape pauses the song behind this popup; resume plays it again.
		ui.Exitpopup = Img ("PausePopup", u, 0, 0, 600, 500).gameObject;
		Transform ex = ui.Exitpopup.transform;
		Txt ("PauseTitle", ex, "PAUSED", 0, 150);
		Btn ("PauseResumeBtn", ex, "RESUME", 0, 0, 300, 100, ui.Hideexitpopup);
		Btn ("PauseMenuBtn", ex, "MENU", 0, -130, 300, 100, ui.Gotomenu);

		// The gems shop, opened when a resume costs more gems than there are; closing it restarts the countdown.
		Diamondpage shop = Img ("DiamondShop", u, 0, 0, 640, 900).gameObject.AddComponent<Diamondpage> ();
		ui.Diamondshop = shop.gameObject;
		Transform s = shop.transform;
		shop.Diamondsvalues = new[] { 0, 50, 200 };
		shop.myDiamonds = Txt ("ShopGems", s, "", 0, 330);
		Btn ("ShopGems1Btn", s, "50 GEMS", 0, 200, 400, 90, () => shop.PurchaseGems (0));
		Btn ("ShopGems2Btn", s, "200 GEMS", 0, 80, 400, 90, () => shop.PurchaseGems (1));
		Video (Btn ("ShopVideoBtn", s, "FREE GEMS", 0, -40, 400, 90), GTARewardType.videorewarddiamonds);
		Btn ("ShopCloseBtn", s, "X", 250, 400, 80, 80, ui.CloseDiamondShop).onClick.AddListener (ui.LivesUp);

		TouchParticles (c, cam);
		area.transform.SetAsLastSibling ();
	}

	// ---- shared with OtherScene ----

	// An image that takes no taps, shown or hidden.
	internal static Image Pic (string name, Transform parent, float x, float y, float w, float h, bool active = true)
	{
		Image i = Img (name, parent, x, y, w, h);
		i.raycastTarget = false;
		i.gameObject.SetActive (active);
		return i;
	}

	internal static Sprite Spr (string name, int w, int h)
	{
		Sprite s = Sprite.Create (new Texture2D (w, h, TextureFormat.RGBA32, false), new Rect (0, 0, w, h), Vector2.zero);
		s.name = name;
		return s;
	}

	// Five touch particles, each hiding itself shortly after it shows.
	internal static void TouchParticles (Transform parent, Camera cam)
	{
		Touchparticlehandler touches = Add<Touchparticlehandler> ("TouchParticles", parent);
		touches.Cam = cam;
		touches.Particlehandler = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			touches.Particlehandler [i] = Pic ("Particle", touches.transform, 0, 0, 40, 40, false).gameObject;
			touches.Particlehandler [i].AddComponent<Disableit> ();
		}
	}

	static void Hide (GameObject go, float seconds)
	{
		go.AddComponent<Disableit> ().Deactivatetime = seconds;
	}

	static GameObject[] Stars (string name, Transform parent)
	{
		var stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
			stars [i] = Pic (name + (i + 1), parent, -100 + 100 * i, 120, 80, 80).gameObject;
		return stars;
	}

	static GameObject Share (string name, Transform parent)
	{
		Button b = Btn (name, parent, "SHARE", 0, -230, 250, 90);
		b.onClick.AddListener (b.gameObject.AddComponent<Zenritro_ActionsForAllPrefabs> ().ShareNow);
		b.gameObject.SetActive (false);
		return b.gameObject;
	}

	// A watch-video button rewarding the given type.
	internal static void Video (Button b, GTARewardType type)
	{
		Zenritro_ActionsForAllPrefabs a = b.gameObject.AddComponent<Zenritro_ActionsForAllPrefabs> ();
		a.thisVideoType = type;
		b.onClick.AddListener (a.WatchVideo);
	}
}

// Stands in for Unity's EventTrigger (PointerDown and PointerUp entries), as on the seek slider.
public class PointerEvents : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public UnityEvent down = new UnityEvent (), up = new UnityEvent ();

	public void OnPointerDown (PointerEventData eventData) { down.Invoke (); }

	public void OnPointerUp (PointerEventData eventData) { up.Invoke (); }
}
