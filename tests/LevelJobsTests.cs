using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelJobsTests : GameTest
{
	void OpenLevel ()
	{
		Run (1);
		Do ("tap SongsBtn");
		Run (1.5f);
		Do ("tap songOriginalui(Clone)");
		Run (0.5f);
	}

	UIBarBluePrint Next ()
	{
		return UnityEngine.Object.FindObjectsOfType<UIBarBluePrint> ().Where (t => !t.igotClick && t.gameObject.activeInHierarchy).OrderBy (t => t.thisIndex).FirstOrDefault ();
	}

	void TapNext ()
	{
		UIBarBluePrint t = Next ();
		while (t.transform.position.y > 300)
			Run (1 / 30f);
		Do ("tap " + t.transform.position.x + " " + Math.Max (t.transform.position.y, 10));
	}

	[Fact]
	public void Explore ()
	{
		OpenLevel ();
		AudioSource s = ZenritroGameAudioSource.mee.mySource;
		Console.WriteLine ("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name + " t=" + s.time + " playing=" + s.isPlaying);
		for (int loop = 0; loop < 3; loop++) {
			Do ("tap StartTile");
			for (int i = 0; i < 7; i++) {
				var n = Next ();
				Console.WriteLine ("next " + n.name + " idx=" + n.thisIndex + " pos=" + n.transform.position + " t=" + s.time + " pitch=" + s.pitch + " shocked=" + RenlatiaCanvasPlayArea.isShocked);
				if (s.time > 3.6f) break;
				TapNext ();
				Console.WriteLine (" count=" + GamePlayUI.mee.inGameCounter.text);
			}
			Run (9);
			Console.WriteLine ("loop end t=" + s.time + " pitch=" + s.pitch + " playing=" + s.isPlaying + " stars=" + PlayerPrefs.GetInt ("tune1_s"));
		}
		Run (2);
		Program.Apply ("show GameUI");
		Console.WriteLine ("unlocked " + PlayerPrefs.GetInt ("Totallevelsunlocked") + " h=" + PlayerPrefs.GetInt ("tune1_h"));
	}
}
