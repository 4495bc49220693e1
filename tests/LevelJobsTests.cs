using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Playing the first song's level as the host does: open it from the menu, tap tiles in order.
public abstract class LevelTest : GameTest
{
	protected static AudioSource Song => ZenritroGameAudioSource.mee.mySource;

	// Taps the first song row on the songs page; its level opens (with the given tile times, if any).
	protected void OpenLevel (string times = null)
	{
		Run (1);
		Act ("tap SongsBtn");
		Run (2);
		if (times != null)
			PlayerPrefs.SetString ("tune1_json", "{\"songID\":\"tune1\",\"allTimes\":[" + times + "]}");
		Act ("tap songOriginalui(Clone)");
		Run (0.5f);
	}

	// The first active tile not tapped yet.
	protected static UIBarBluePrint NextTile ()
	{
		return UnityEngine.Object.FindObjectsOfType<UIBarBluePrint> ().Where (t => !t.igotClick && t.gameObject.activeInHierarchy).OrderBy (t => t.thisIndex).First ();
	}

	// Taps the next tile once it nears the hit line (or at once while the song is paused).
	protected void TapNext ()
	{
		UIBarBluePrint t = NextTile ();
		RunUntil (() => t.transform.position.y < 300 || !Song.isPlaying);
		Tap ("tap", t.transform.position);
	}

	// Lets the next tile pass the line, then waits for the retry popup.
	protected void Miss ()
	{
		RunUntil (() => RenlatiaCanvasPlayArea.isShocked != 0);
		Run (1.2f);
	}

	// A host command, plus the frame that releases a tap or key (a click lands on release).
	protected void Act (string command)
	{
		Do (command);
		Run (1 / 30f);
	}

	protected void Tap (string command, Vector3 p)
	{
		Act (FormattableString.Invariant ($"{command} {p.x} {Mathf.Clamp (p.y, 10, 1270)}"));
	}

	protected void RunUntil (Func<bool> done, float seconds = 15)
	{
		for (float t = 0; t < seconds && !done (); t += 1 / 30f)
			Run (1 / 30f);
	}

	protected static string Text (string name)
	{
		return Find<Text> (name).text;
	}

	protected static bool Shown (string name)
	{
		return GameObject.Find (name) != null;
	}
}

public class LevelJobsTests : LevelTest
{
	// Job 18: three loops at rising pitch, each a star; the complete page, the next level unlocked, back to the songs.
	[Fact]
	public void PlayingAllThreeLoopsCompletesTheLevel ()
	{
		OpenLevel ();
		var pitches = new List<float> ();
		for (int loop = 0; loop < 3; loop++) {
			Act ("tap StartTile");
			pitches.Add (Song.pitch);
			for (int i = 0; i < 6; i++)
				TapNext ();
			Run (9);
		}
		Assert.Equal (new[] { 0.95f, 1.15f, 1.35f }, pitches);
		Assert.Equal (3, PlayerPrefs.GetInt ("tune1_s"));
		Assert.Equal ("18", Text ("LcScore"));
		Assert.Equal ("18", Text ("LcBest"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Totallevelsunlocked"));
		Act ("tap LcMenuBtn");
		Run (1.5f);
		Assert.Equal ("MenuPage", SceneManager.GetActiveScene ().name);
		Assert.True (Shown ("SoundsPage"));
	}

	// Job 19: a tile passing the line shocks and rewinds; the retry popup counts five ticks, then the fail page.
	[Fact]
	public void AMissedTileLeadsToTheFailPage ()
	{
		OpenLevel ();
		Act ("tap StartTile");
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

	// Job 20: gems buy a resume and the next tap plays on; Escape pauses behind the popup, its resume plays again.
	[Fact]
	public void GemsResumeAndEscapePauses ()
	{
		OpenLevel ();
		Act ("tap StartTile");
		Miss ();
		Act ("tap ResumeGemsBtn");
		Assert.Equal (15, PlayerPrefs.GetInt ("Totaldiamonds"));
		Assert.False (Shown ("PreFailPopup"));
		TapNext ();
		Assert.True (Song.isPlaying);
		Assert.Equal ("1", Text ("InGameCounter"));
		Act ("key Escape");
		Assert.True (Shown ("PausePopup"));
		Assert.False (Song.isPlaying);
		Act ("tap PauseResumeBtn");
		Assert.True (Song.isPlaying);
	}
}
