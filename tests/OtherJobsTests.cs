using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The example's third scene, "Others", loaded from the menu.
public class OtherJobsTests : PlayerTest
{
	void Load ()
	{
		Do ("load Others");
		Run (0.5f);
	}

	// 20 tiles in lanes; a press fades one and a hold drains its overlay; it resets 3 s later; Space lays them out again.
	[Fact]
	public void BonusTilesFadeDrainResetAndLayOutAgain ()
	{
		Load ();
		Transform stack = GameObject.Find ("BonusTileStack").transform;
		float start = stack.position.y;
		GameObject tile = stack.GetChild (0).gameObject;
		Tap ("down", tile.transform.position);
		Run (0.5f);
		Do ("up");
		Assert.Equal (20, stack.childCount);
		Assert.Equal (0.25f, tile.GetComponent<Image> ().color.a);
		Assert.InRange (tile.transform.GetChild (0).GetComponent<Image> ().fillAmount, 0.4f, 0.6f);
		Run (3);
		Assert.False (tile.activeSelf);
		Assert.True (stack.position.y < start - 300);
		Do ("key Space");
		Assert.True (tile.activeSelf);
	}

	// Strips and bonus tiles made under a scaled parent keep unit scale there.
	[Fact]
	public void StripsAndBonusTilesKeepUnitScaleUnderAScaledParent ()
	{
		Load ();
		Transform users = GameObject.Find ("UserList").transform, stack = GameObject.Find ("BonusTileStack").transform;
		users.localScale = stack.localScale = new Vector3 (0.5f, 0.5f, 1);
		UnityEngine.Object.Instantiate (GameObject.Find ("UserStrips"));
		UnityEngine.Object.Instantiate (GameObject.Find ("BonusTiles"));
		Run (0.1f);
		Assert.Equal (20, users.childCount);
		Assert.Equal (40, stack.childCount);
		Assert.All (users.GetComponentsInChildren<Mainstripdetails> ().Select (s => s.transform).Concat (stack.GetComponentsInChildren<Bonustilebehaviour> ().Select (t => t.transform)), t => Assert.Equal (1, t.localScale.x));
	}

	// Ten users with name and picture; the toggle reports its state.
	[Fact]
	public void UserStripsListTenUsersAndReportTheToggle ()
	{
		Load ();
		Assert.Equal (Enumerable.Range (0, 10).Select (i => "User " + i), GameObject.Find ("UserList").GetComponentsInChildren<Text> ().Select (t => t.text));
		Assert.Equal ("UserPicture", GameObject.Find ("Picture").GetComponent<Image> ().sprite.name);
		Do ("tap UserToggle");
		Assert.Contains ("Toggle True", Printed);
	}

	// A press creates a tile at the height the timer reached; holding grows it.
	[Fact]
	public void TileCreatorPlacesATimedTileThatGrowsWhileHeld ()
	{
		Load ();
		Run (1);
		Do ("down 700 1270");
		Run (0.5f);
		Do ("up");
		Transform tile = GameObject.Find ("TileCreator").transform.GetChild (0);
		Assert.InRange (tile.position.y, 130, 170);
		Assert.InRange (tile.localScale.y, 8, 14);
	}

	// The runway moves on; the spare theme is placed in front of the other.
	[Fact]
	public void RunwayMovesAndRecyclesATheme ()
	{
		Load ();
		Run (1.5f);
		Assert.True (GameObject.Find ("Runway").transform.position.z < -30);
		Assert.Equal (100, GameObject.Find ("Theme1").transform.position.z - GameObject.Find ("Theme2").transform.position.z, 1);
	}

	// Meshes combined, the hover texture, the loudness meter, the test song.
	[Fact]
	public void MeshesCombineHoverSwapsTextureMeterHearsTestSongPlays ()
	{
		Load ();
		Assert.Equal (8, GameObject.Find ("MeshCombine").GetComponent<MeshFilter> ().mesh.vertices.Length);
		Assert.False (Shown ("MeshPart1"));
		Material hover = GameObject.Find ("HoverBox").GetComponent<Renderer> ().material;
		Do ("tap 360 640");
		Assert.Equal ("HoverTexture", hover.mainTexture.name);
		Do ("tap 10 10");
		Assert.Equal ("NormalTexture", hover.mainTexture.name);
		Assert.True (GameObject.Find ("LoudnessMeter").GetComponent<Audiosensitivity> ().loudness > 0);
		Do ("tap TestPlayBtn");
		Run (0.5f);
		Assert.InRange (GameObject.Find ("TestSong").GetComponent<AudioSource> ().time, 0.4f, 0.7f);
	}

	// The splash movie plays; the asset bundle's main asset is made; the screenshot is uploaded, then deleted.
	[Fact]
	public void SplashBundleAndScreenshotUploadAndDelete ()
	{
		string shot = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "www/renlatia/saveimage/uploads", SystemInfo.deviceUniqueIdentifier + ".png");
		File.Delete (shot);
		Load ();
		Assert.Contains ("PlayFullScreenMovie: Millionanimation.mp4", Printed);
		Until (() => EngineHost.RootObjects ().Any (go => go.name == "assets/cube.prefab(Clone)"));
		Until (() => File.Exists (shot));
		Do ("tap DeleteScreenShotBtn");
		Until (() => !File.Exists (shot));
	}

	// Touch particles hide themselves, the loading overlay hides on load, the loading text cycles,
	// both countdown panels close after 10 s (the fail panel opens again after that), the kept object survives a scene load.
	[Fact]
	public void TimersHideParticlesCycleTextAndCloseCountdowns ()
	{
		Load ();
		Assert.False (Shown ("LoadingOverlay"));
		Do ("tap 700 1270");
		Assert.True (Shown ("Particle"));
		Run (0.3f);
		Assert.False (Shown ("Particle"));
		Run (0.9f);
		Assert.Equal ("Loading...", Text ("LoadRotaterText"));
		Run (0.5f);
		Assert.Equal ("Loading.", Text ("LoadRotaterText"));
		Assert.True (Shown ("LevelFailBlackBg"));
		Run (8.5f);
		Assert.False (Shown ("LevelFailBlackBg"));
		Assert.False (Shown ("ContinueBlackBg"));
		Do ("send LevelFailCountdown OpenPage");
		Run (1);
		Assert.True (Shown ("LevelFailBlackBg"));
		Assert.Equal (0, GameObject.Find ("LevelFailCountdown").transform.localPosition.y);
		Do ("load MenuPage");
		Run (0.5f);
		Assert.True (Shown ("KeptObject"));
	}
}
