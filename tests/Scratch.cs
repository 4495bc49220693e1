using System;
using System.Linq;
using UnityEngine;
using Xunit;
public class ScratchTests : MenuTest
{
	void L (string s) { System.IO.File.AppendAllText ("/tmp/scratch.log", s + "\n"); }
	[Fact]
	public void S1 ()
	{
		Until (() => PlayerPrefs.GetString ("tune1sv") == "2");
		Tap ("EditorToggle");
		Do ("load MenuPage");
		Run (0.5f);
		Tap ("PlayBtn");
		Until (() => UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "Level 1");
		for (int i = 0; i < 60; i++) {
			Run (0.1f);
			var s = ZenritroGameAudioSource.mee.mySource;
			L (s.time + " playing=" + s.isPlaying + " pitch=" + s.pitch + " max=" + balutmspectrum.mee.samples.Max () + " tiles=" + SoundsPage.currentPlayingSongUI.myData.allTimes.Count + " len=" + balutmspectrum.songLenghtRounded);
		}
	}
}
