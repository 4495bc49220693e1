/*
 * Builds the third scene: one canvas holding four pages 720 pixels apart, with bonus tiles, user
 * strips, tile and media tools, and motion and panel effects. After the canvas come a 3D runway
 * with two themes, a two-part mesh to combine, a hover box, and bare objects for behaviours that
 * need no layout. Item prefabs are built with no parent, turned into prefabs and handed to the
 * component that spawns them. The LevelScene helpers Pic, Spr and TouchParticles are used
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;
using static LevelScene;

// Build scene 2 "Others": one object (or a small set) for each behaviour that neither the menu nor the
// level uses. Pages sit side by side (x 0, 720, 1440, 2160) so their taps do not overlap.
public static class OtherScene
{
	public static void Build ()
	{
		Camera cam = Add<Camera> ("Main Camera");
		Add<EventSystem> ("EventSystem");
		Transform c = Add<Canvas> ("OthersCanvas", null, 360, 640, 720, 1280).transform;

		// Bonus tiles: 20 laid in lanes, stacked from the bottom; the stack scrolls down.
		Transform bonus = Make ("BonusPage", c, 0, 0, 720, 1280).transform;
		// The list starts empty, and the stack at y -480 is the parent the tiles are placed under.
		Createbonustiles bonusTiles = Add<Createbonustiles> ("BonusTiles", bonus);
		bonusTiles._Alltiles = new List<GameObject> ();
		bonusTiles.Tileparent = Make ("BonusTileStack", bonus, 0, -480);
		bonusTiles.isStartnow = true;
		bonusTiles.Speed = 100;
		Image bt = Img ("BonusTile", null, 0, 0, 160, 320);
		// The tile prefab keeps a reference back to this scene's Createbonustiles, so every copy
		// reports to the same spawner.
		Bonustilebehaviour tile = bt.gameObject.AddComponent<Bonustilebehaviour> ();
		tile.Indexvalue = 1;
		tile._Createbonustiles = bonusTiles;
		tile.Overlapimage = Pic ("Overlay", bt.transform, 0, 0, 160, 320);
		EngineHost.MakePrefab (bt.gameObject);
		bonusTiles.Tiletocrate = bt.gameObject;

		// User strips: ten users with name and picture, each with a toggle.
		Transform users = Make ("UsersPage", c, 720, 0, 720, 1280).transform;
		Maincontroller main = Add<Maincontroller> ("UserStrips", users);
		// Strips added under this list are stacked downward 150 pixels apart by RowLayout,
		// starting at y 600.
		main._Parentobj = Add<RowLayout> ("UserList", users, 0, 600, 640, 140).gameObject;
		main.Dummysprite = Spr ("UserPicture", 100, 100);
		Image strip = Img ("UserStrip", null, 0, 0, 640, 140);
		Mainstripdetails details = strip.gameObject.AddComponent<Mainstripdetails> ();
		details.Profilepicimg = Pic ("Picture", strip.transform, -250, 0, 100, 100);
		details.Profilename = Txt ("UserName", strip.transform, "", 0, 0, 300, 40);
		details.Togglesbtn = Img ("UserToggle", strip.transform, 250, 0, 80, 80).gameObject.AddComponent<Toggle> ();
		// The strip's toggle sends a bool that Togglestatus does not take, so NoArgCall sits
		// between them. Because it lives on the strip, each copy calls its own strip.
		NoArgCall toggled = details.Togglesbtn.gameObject.AddComponent<NoArgCall> ();
		toggled.call.AddListener (details.Togglestatus);
		details.Togglesbtn.onValueChanged.AddListener (toggled.Call);
		EngineHost.MakePrefab (strip.gameObject);
		main._Mainstripobj = strip.gameObject;

		// Tile tools and media: tile creator, tile create area, loudness meter, test song, splash movie,
		// asset bundle, screenshot share.
		Transform tools = Make ("ToolsPage", c, 1440, 0, 720, 1280).transform;
		Tilecreator creator = Add<Tilecreator> ("TileCreator", tools, 0, -600);
		// One 100 by 1 prefab serves as both the creator's tile and the create area's blueprint.
		creator.currentTileToCreate = Pic ("CreatedTile", null, 0, 0, 100, 1).gameObject;
		EngineHost.MakePrefab (creator.currentTileToCreate);
		creator.Speed = 100;
		RenlatiaTileCreateArea createArea = Add<RenlatiaTileCreateArea> ("TileCreateArea", tools, 0, 0, 720, 1280);
		createArea.tileContainer = Make ("CreateAreaContainer", createArea.transform);
		createArea.UiTilesBluePrint = creator.currentTileToCreate;
		// The create area's line sits at y -490, 150 pixels above the bottom edge at -640. Its
		// time text hangs under it.
		createArea.redLineForHitLIne = (RectTransform)Pic ("CreateAreaLine", createArea.transform, 0, -490, 720, 4).transform;
		createArea.redLineText = Txt ("CreateAreaTime", createArea.redLineForHitLIne, "", -300, 20);
		// Song puts the AudioSource on the meter's own object.
		Song (Add<Audiosensitivity> ("LoudnessMeter", tools, 0, 400));
		testing test = Add<testing> ("TestSong", tools, 0, 200, 400, 100);
		// The test behaviour gets its own source, its own RectTransform and two children to work
		// with.
		test.myAudio = Song (test);
		test.myrect = (RectTransform)test.transform;
		test.child1 = Pic ("TestChild1", test.transform, -100, 0, 80, 80).gameObject;
		test.child2 = Pic ("TestChild2", test.transform, 100, 0, 80, 80).gameObject;
		Btn ("TestPlayBtn", tools, "PLAY TEST SONG", 0, 80, 300, 90, test.playSong);
		Add<MovieSplashZenritro> ("Splash", tools);
		Add<loadurl> ("AssetBundleLoader", tools);
		RenlatiaScreenShotShare shot = Add<RenlatiaScreenShotShare> ("ScreenShotShare", tools);
		Btn ("DeleteScreenShotBtn", tools, "DELETE SCREENSHOT", 0, -80, 300, 90, shot.deleteScreenShot);

		// Motion and panels.
		Transform motion = Make ("MotionPage", c, 2160, 0, 720, 1280).transform;
		Pic ("Rays", motion, 0, 400, 400, 400).gameObject.AddComponent<Rotate> ();
		Image cd = Pic ("Cd", motion, 0, 400, 200, 200);
		cd.gameObject.AddComponent<CdRotation> ().cdObject = cd.gameObject;
		loadRotater rotater = Pic ("LoadRotater", motion, -200, 150, 80, 80).gameObject.AddComponent<loadRotater> ();
		// The spinner is its own background object.
		rotater.bg = rotater.gameObject;
		rotater.loadingTxt = Txt ("LoadRotaterText", motion, "", -200, 80);
		Loading loading = Pic ("LoadingOverlay", motion, 200, 150, 200, 100).gameObject.AddComponent<Loading> ();
		loading.loadingTxt = Txt ("LoadingOverlayText", loading.transform, "LOADING...").gameObject;
		Button anim = Btn ("AnimatedBtn", motion, "PRESS", 0, 0, 250, 90);
		anim.onClick.AddListener (anim.gameObject.AddComponent<ButtonAnimation> ().ButtonClick);
		Pic ("Flash", motion, -200, -100, 100, 100).gameObject.AddComponent<Disableit> ();
		Pic ("MovingPanel", motion, 200, -100, 100, 100).gameObject.AddComponent<Movepanel> ().Speed = 1;
		TouchParticles (motion, cam);
		ThumbEffect thumb = Add<ThumbEffect> ("ThumbEffect", motion, 0, -200);
		// Both camera fields get the same scene camera.
		thumb.Cam = thumb.myUICam = cam;
		thumb.whiteBG = Pic ("WhiteBG", thumb.transform, 0, 0, 100, 100);
		LevelFailPage failPage = Add<LevelFailPage> ("LevelFailCountdown", motion, 0, -450, 600, 200);
		failPage.black_Bg = Pic ("LevelFailBlackBg", failPage.transform, 0, 0, 600, 200).gameObject;
		failPage.levelFail_Page = Pic ("LevelFailPanel", failPage.transform, 0, 0, 500, 150).gameObject;
		ContinuePage continuePage = Add<ContinuePage> ("ContinueCountdown", motion, 0, -600, 600, 200);
		continuePage.black_Bg = Pic ("ContinueBlackBg", continuePage.transform, 0, 0, 600, 200).gameObject;
		continuePage.continue_Page = Pic ("ContinuePanel", continuePage.transform, 0, 0, 500, 150).gameObject;

		// 3D: the runway whose two themes recycle in front of each other, mesh combine, hover texture.
		Renlatia3DSet runway = Add<Renlatia3DSet> ("Runway");
		runway.speed = 300;
		// The themes sit at z 0 and 100, and each one's End is 100 further along locally. Theme1's
		// end is therefore at z 100, where Theme2 begins.
		runway.themes = new[] { Theme ("Theme1", runway.transform, 0), Theme ("Theme2", runway.transform, 100) };
		GameObject combined = Add<Meshcombine> ("MeshCombine").gameObject;
		for (int i = 0; i < 2; i++) {
			// 2 * i - 1 places the two parts at x -1 and 1.
			GameObject part = Make ("MeshPart" + (i + 1), combined.transform, 2 * i - 1, 0, 1, 1);
			part.AddComponent<MeshRenderer> ();
			// Each part gets a unit quad of four corners drawn as two triangles, 0-2-1 and 2-3-1.
			part.AddComponent<MeshFilter> ().sharedMesh = new Mesh {
				vertices = new[] { new Vector3 (0, 0, 0), new Vector3 (1, 0, 0), new Vector3 (0, 1, 0), new Vector3 (1, 1, 0) },
				triangles = new[] { 0, 2, 1, 2, 3, 1 }
			};
		}
		// The hover box is not under the canvas; it sits at 360, 640 with a 200 by 200 collider.
		HoverEffect hover = Add<HoverEffect> ("HoverBox", null, 360, 640);
		hover.gameObject.AddComponent<MeshRenderer> ();
		hover.GetComponent<BoxCollider> ().size = new Vector3 (200, 200, 1);
		// Both textures are blank 2 by 2 and named, so they can be told apart.
		hover.NormalTexxture = new Texture2D (2, 2, TextureFormat.RGB24, false) { name = "NormalTexture" };
		hover.HoverTexture = new Texture2D (2, 2, TextureFormat.RGB24, false) { name = "HoverTexture" };

		// Behaviours with no scene work of their own.
		Add<DontDestroyOnLoad> ("KeptObject");
		// These objects only carry their behaviour.
		Add<Zenritro_InApps_IOSManager> ("IOSInApps");
		Add<Storemanager> ("Storemanager");
		Add<SceneNames> ("SceneNames");
	}

	static theme Theme (string name, Transform runway, float z)
	{
		// Each theme is a child of the runway, with a child End that marks its far point.
		theme t = Make (name, runway).AddComponent<theme> ();
		t.transform.localPosition = new Vector3 (0, 0, z);
		t.endPoint = Make ("End", t.transform).transform;
		t.endPoint.localPosition = new Vector3 (0, 0, 100);
		return t;
	}

	// An AudioSource with the bundled song, beside the given component.
	static AudioSource Song (Component owner)
	{
		// Each call loads the bundled clip and adds a source that does not play on its own.
		AudioSource s = owner.gameObject.AddComponent<AudioSource> ();
		s.playOnAwake = false;
		s.clip = Resources.Load<AudioClip> ("tune1");
		return s;
	}
}

// Stands in for an inspector call with no argument on a UnityEvent<bool> (the strip toggle's
// onValueChanged to Mainstripdetails.Togglestatus), so copies of the strip call their own strip.
public class NoArgCall : MonoBehaviour
{
	/// <summary>
	/// Called once per toggle change, whatever the value.
	/// </summary>
	public UnityEvent call = new UnityEvent ();

	/// <summary>
	/// The bool from the toggle is dropped.
	/// </summary>
	public void Call (bool value) { call.Invoke (); }
}
