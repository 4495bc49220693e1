using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the level jobs rest on: GamePlayUI's resume, score and star saving; UIBarBluePrint's order and
// long tiles; the play area's loops and wrong taps; the editor's split, merge, delete and saving.
public class LevelRulesTests : PlayerTest
{
	// Tile 1.00 lasts 1 s (1111 px, a long tile), tile 2.00 lasts 0.6 s (666 px).
	const string LongFirst = "\"1.00\",\"2.00\",\"2.60\",\"3.00\",\"3.50\",\"4.00\",\"4.50\",\"5.00\",\"5.50\",\"6.00\"";

	static List<string> Times => SoundsPage.currentPlayingSongUI.myData.allTimes;

	// The menu's editor toggle on, the first song opened with five tiles, 1.00 to 3.00, in the data folder.
	void OpenEditor ()
	{
		Directory.CreateDirectory (data);
		File.WriteAllText (Path.Combine (data, "tune1.json"), "{\"songID\":\"tune1\",\"allTimes\":[\"1.00\",\"1.50\",\"2.00\",\"2.50\",\"3.00\"]}");
		Do ("tap EditorToggle");
		OpenLevel ();
	}

	// A tap on the seek slider (x 60 to 660 for the clip's length), then time for the tiles to follow.
	void SeekTo (float seconds)
	{
		Do (FormattableString.Invariant ($"tap {60 + 600 * seconds / Song.clip.length} 1180"));
		Run (2);
	}

	static UIBarBluePrint Tile (string time)
	{
		return GameObject.Find (time).GetComponent<UIBarBluePrint> ();
	}

	// Each paid resume doubles the next one's cost: 5, then 10, then 20 gems.
	[Fact]
	public void ResumeCostDoublesEachTime ()
	{
		PlayerPrefs.SetInt ("Totaldiamonds", 40);
		OpenLevel ();
		Do ("tap StartTile");
		var costs = new List<string> ();
		var left = new List<int> ();
		for (int i = 0; i < 3; i++) {
			Miss ();
			costs.Add (Text ("ResumeCostText"));
			Do ("tap ResumeGemsBtn");
			left.Add (PlayerPrefs.GetInt ("Totaldiamonds"));
			TapNext ();
		}
		Assert.Equal (new[] { "5", "10", "20" }, costs);
		Assert.Equal (new[] { 35, 25, 5 }, left);
	}

	// Too few gems: the shop opens and the countdown holds until the shop closes.
	[Fact]
	public void TooFewGemsOpenTheShopAndFreezeTheCountdown ()
	{
		PlayerPrefs.SetInt ("Totaldiamonds", 3);
		OpenLevel ();
		Do ("tap StartTile");
		Miss ();
		Do ("tap ResumeGemsBtn");
		Assert.True (Shown ("DiamondShop"));
		Run (7);
		Assert.Equal ("0", Text ("TimerText"));
		Do ("tap ShopCloseBtn");
		Run (6);
		Assert.True (Shown ("LevelFailPage"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Totaldiamonds"));
	}

	// Below the best the popup shows the gap, and the best stays.
	[Fact]
	public void PreFailShowsTheGapToTheBest ()
	{
		PlayerPrefs.SetInt ("tune1_h", 10);
		OpenLevel ();
		Do ("tap StartTile");
		TapNext ();
		TapNext ();
		Miss ();
		Assert.Equal ("ONLY 8\n MORE TO REACH HIGHSCORE.", Text ("NeedForHighScore"));
		Assert.Equal (10, PlayerPrefs.GetInt ("tune1_h"));
	}

	// The first loop ends 8 s before the song's end: a star (never lowering a better count), the next
	// pitch, the first tiles laid again and the song back at 0, waiting for the start tile.
	[Fact]
	public void ALoopEndRaisesThePitchAndKeepsABetterStarCount ()
	{
		PlayerPrefs.SetInt ("tune1_s", 2);
		OpenLevel ();
		PlayLoop ();
		Assert.Equal (2, PlayerPrefs.GetInt ("tune1_s"));
		Assert.Equal (1.15f, Song.pitch);
		Assert.Equal (0, Song.time);
		Assert.False (Song.isPlaying);
		Assert.Equal (0, NextTile ().thisIndex);
	}

	// Completing a level below the unlocked count unlocks nothing more.
	[Fact]
	public void CompletingAnEarlierLevelUnlocksNothing ()
	{
		OpenLevel ();
		PlayerPrefs.SetInt ("Totallevelsunlocked", 3);
		for (int loop = 0; loop < 3; loop++)
			PlayLoop ();
		Assert.True (Shown ("LevelCompletePage"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Totallevelsunlocked"));
	}

	// A tile counts only after the one before it: the second tapped before the first is ignored.
	[Fact]
	public void TapsCountOnlyInOrder ()
	{
		OpenLevel ();
		Do ("tap StartTile");
		UIBarBluePrint first = NextTile (), second = Tile ("1.50");
		RunUntil (() => Spot (first).y < 330);
		Tap ("tap", Spot (second));
		Assert.Equal ("0", Text ("InGameCounter"));
		Tap ("tap", Spot (first));
		Tap ("tap", Spot (second));
		Assert.Equal ("2", Text ("InGameCounter"));
	}

	// A tester's tap places one of the level's click dots, also after the level is loaded again.
	[Fact]
	public void TesterTapsPlaceAClickDotAfterAReload ()
	{
		GameConfigs2018.isTester = true;
		OpenLevel ();
		Do ("load Level 1");
		Until (() => UnityEngine.Object.FindObjectsOfType<clickdots> ().Length == 5);
		Do ("tap StartTile");
		Assert.Contains (UnityEngine.Object.FindObjectsOfType<clickdots> (), d => d.transform.localPosition.y != 0);
	}

	// A tile of 700 px or more (here 1111) becomes a draggable long tile; 666 px stays plain.
	[Fact]
	public void OnlyTilesOf700PxOrMoreAreLong ()
	{
		OpenLevel (LongFirst);
		Assert.True (Tile ("1.00").IsDragable);
		Assert.Equal ("LongTile", Tile ("1.00").myImg.sprite.name);
		Assert.False (Tile ("2.00").IsDragable);
	}

	// A long tile (1111 px) released before 85% of its overlay fills gives no bonus, and counts no point of its own.
	[Fact]
	public void HoldingALongTileGivesABonusOnlyWhenNearlyFull ()
	{
		OpenLevel ();
		Do ("tap StartTile");
		for (int i = 0; i < 3; i++)
			TapNext ();
		UIBarBluePrint tile = NextTile ();
		RunUntil (() => Spot (tile).y < 330);
		Tap ("down", Spot (tile));
		Run (0.3f);
		Do ("up");
		Assert.Equal ("3", Text ("InGameCounter"));
	}

	// A tap on an empty lane shocks: it counts once and brings the retry popup.
	[Fact]
	public void AWrongLaneTapShocks ()
	{
		OpenLevel ();
		Do ("tap StartTile");
		Do ("tap 61 500");
		Run (1.2f);
		Assert.True (Shown ("PreFailPopup"));
		Assert.Equal ("1", Text ("InGameCounter"));
	}

	// A tap on the band under the lanes taps the next tile.
	[Fact]
	public void TheBandUnderTheLanesTapsTheNextTile ()
	{
		OpenLevel ();
		Do ("tap StartTile");
		TapNext ();
		UIBarBluePrint next = NextTile ();
		float x = new[] { 61f, 261f, 661f }.First (l => Math.Abs (l - Spot (next).x) > 1);
		Do (FormattableString.Invariant ($"tap {x} 50"));
		Assert.True (next.igotClick);
		Assert.Equal ("2", Text ("InGameCounter"));
	}

	// Editor, Ctrl+tap: the tile is split at half its length; the save button shows.
	[Fact]
	public void EditorSplitsATileInHalf ()
	{
		OpenEditor ();
		SeekTo (1);
		Do ("key LeftControl down");
		Tap ("tap", Spot (Tile ("1.00")));
		Do ("key LeftControl up");
		Assert.Equal (new[] { "1.00", "1.25", "1.50", "2.00", "2.50", "3.00" }, Times);
		Assert.NotNull (GameObject.Find ("1.25"));
		Assert.True (Shown ("SaveButton"));
	}

	// Editor, Shift+taps then Z: the earliest selected tile stretches to the next unselected one; the rest go.
	[Fact]
	public void EditorMergesSelectedTiles ()
	{
		OpenEditor ();
		SeekTo (1);
		Do ("key LeftShift down");
		Tap ("tap", Spot (Tile ("1.00")));
		Tap ("tap", Spot (Tile ("1.50")));
		Do ("key Z");
		Do ("key LeftShift up");
		Assert.Equal (new[] { "1.00", "2.00", "2.50", "3.00" }, Times);
		Assert.False (Shown ("1.50"));
		Assert.True (Tile ("1.00").IsDragable);
	}

	// Editor, at the song's last tile: Ctrl+tap on it splits nothing, Shift+taps up to it then Z merge nothing.
	[Fact]
	public void EditorLeavesTheLastTileWhole ()
	{
		OpenEditor ();
		SeekTo (2.5f);
		Do ("key LeftControl down");
		Tap ("tap", Spot (Tile ("3.00")));
		Do ("key LeftControl up");
		Do ("key LeftShift down");
		Tap ("tap", Spot (Tile ("2.50")));
		Tap ("tap", Spot (Tile ("3.00")));
		Do ("key Z");
		Do ("key LeftShift up");
		Assert.Equal (new[] { "1.00", "1.50", "2.00", "2.50", "3.00" }, Times);
		Assert.DoesNotContain ("OutOfRange", Printed);
	}

	// Editor, X+tap deletes a tile; the save button writes the layout to the data folder.
	[Fact]
	public void EditorDeletesATileAndSavesTheLayout ()
	{
		OpenEditor ();
		SeekTo (1);
		Do ("key X down");
		Tap ("tap", Spot (Tile ("1.50")));
		Do ("key X up");
		Do ("tap SaveButton");
		string saved = File.ReadAllText (Path.Combine (data, "tune1.json"));
		Assert.DoesNotContain ("\"1.50\"", saved);
		Assert.Contains ("\"2.00\"", saved);
		Assert.False (Shown ("SaveButton"));
	}

	// Editor, Space stops the song (pitch 0) and plays it again; the down arrow nudges it on meanwhile.
	[Fact]
	public void EditorSpacePausesAndResumesAndArrowsNudge ()
	{
		OpenEditor ();
		Do ("key Space");
		Assert.Equal (0, Song.pitch);
		Do ("key DownArrow down");
		Run (1 / 3f);
		Do ("key DownArrow up");
		Assert.InRange (Song.time, 0.08f, 0.16f);
		Do ("key Space");
		Assert.Equal (1, Song.pitch);
		Assert.True (Song.isPlaying);
	}
}
