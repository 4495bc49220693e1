using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Driving the Player as the host does; playing the first song's level: open it from the menu, tap tiles in order.
public abstract class PlayerTest : GameTest
{
	protected static AudioSource Song => ZenritroGameAudioSource.mee.mySource;

	// Taps the first song row on the songs page once its download (version 2 on the server) is over;
	// its level opens (with the given tile times, if any).
	protected void OpenLevel (string times = null)
	{
		Until (() => PlayerPrefs.GetString ("tune1sv") == "2");
		Do ("tap SongsBtn");
		Run (1);
		if (times != null)
			PlayerPrefs.SetString ("tune1_json", "{\"songID\":\"tune1\",\"allTimes\":[" + times + "]}");
		Do ("tap songOriginalui(Clone)");
		Until (() => RenlatiaCanvasPlayArea.mee != null);
		Run (0.5f);
	}

	// The first active tile not tapped yet.
	protected static UIBarBluePrint NextTile ()
	{
		return UnityEngine.Object.FindObjectsOfType<UIBarBluePrint> ().Where (t => !t.igotClick && t.gameObject.activeInHierarchy).OrderBy (t => t.thisIndex).First ();
	}

	// A point on the tile, in the middle just above its bottom edge.
	protected static Vector3 Spot (UIBarBluePrint t)
	{
		Rect r = ((RectTransform)t.transform).rect;
		return t.transform.position + new Vector3 (r.x + r.width / 2, r.y + 30);
	}

	// Taps the next tile once its bottom nears the hit line (or at once while the song is paused); a long tile
	// is held until its overlay is nearly full or the loop ends.
	protected void TapNext ()
	{
		UIBarBluePrint t = NextTile ();
		RunUntil (() => Spot (t).y < 330 || !Song.isPlaying);
		if (!t.IsDragable) {
			Tap ("tap", Spot (t));
			return;
		}
		Tap ("down", Spot (t));
		RunUntil (() => t.Overlapimage.fillAmount >= 0.9f || !t.IsDragnow || !t.gameObject.activeInHierarchy);
		Do ("up");
	}

	// Starts a loop, plays its six tiles (the fourth is long; the last, the song's closing hold, is held
	// until the loop ends, 8 s before the song's end) and waits it out.
	protected void PlayLoop ()
	{
		Do ("tap StartTile");
		for (int i = 0; i < 6; i++)
			TapNext ();
		Run (9);
	}

	// Lets the next tile pass the line, then waits for the retry popup.
	protected void Miss ()
	{
		RunUntil (() => RenlatiaCanvasPlayArea.isShocked != 0);
		Run (1.2f);
	}

	protected void Tap (string command, Vector3 p)
	{
		Do (FormattableString.Invariant ($"{command} {p.x} {Mathf.Clamp (p.y, 10, 1270)}"));
	}

	protected void RunUntil (Func<bool> done, float seconds = 15)
	{
		for (float t = 0; t < seconds && !done (); t += 1 / 30f)
			Run (1 / 30f);
	}
}

public class LevelJobsTests : PlayerTest
{
	// Three loops at rising pitch, each a star; four taps and a held long tile's 3 bonus points
	// a loop; the complete page, the next level unlocked, back to the songs.
	[Fact]
	public void PlayingAllThreeLoopsCompletesTheLevel ()
	{
		OpenLevel ();
		var pitches = new List<float> ();
		for (int loop = 0; loop < 3; loop++) {
			pitches.Add (Song.pitch);
			PlayLoop ();
		}
		Assert.Equal (new[] { 0.95f, 1.15f, 1.35f }, pitches);
		Assert.Equal (3, PlayerPrefs.GetInt ("tune1_s"));
		Assert.Equal ("21", Text ("LcScore"));
		Assert.Equal ("21", Text ("LcBest"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Totallevelsunlocked"));
		Do ("tap LcMenuBtn");
		Run (1.5f);
		Assert.Equal ("MenuPage", SceneManager.GetActiveScene ().name);
		Assert.True (Shown ("SoundsPage"));
	}

	// A tile passing the line shocks and rewinds; the retry popup counts five ticks, then the fail page.
	[Fact]
	public void AMissedTileLeadsToTheFailPage ()
	{
		OpenLevel ();
		Do ("tap StartTile");
		TapNext ();
		TapNext ();
		Miss ();
		Assert.True (Shown ("PreFailPopup"));
		Assert.True (Song.time < 2);
		Run (5.6f);
		Assert.False (Shown ("PreFailPopup"));
		Assert.Equal ("2", Text ("FailScore"));
		Assert.Equal ("2", Text ("FailBest"));
	}

	// Gems buy a resume and the next tap plays on; Escape pauses behind the popup, its resume plays again.
	[Fact]
	public void GemsResumeAndEscapePauses ()
	{
		OpenLevel ();
		Do ("tap StartTile");
		Miss ();
		Do ("tap ResumeGemsBtn");
		Assert.Equal (15, PlayerPrefs.GetInt ("Totaldiamonds"));
		Assert.False (Shown ("PreFailPopup"));
		TapNext ();
		Assert.True (Song.isPlaying);
		Assert.Equal ("1", Text ("InGameCounter"));
		Do ("key Escape");
		Assert.True (Shown ("PausePopup"));
		Assert.False (Song.isPlaying);
		Do ("tap PauseResumeBtn");
		Assert.True (Song.isPlaying);
	}
}
