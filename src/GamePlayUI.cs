/*
 * Runs the in-game UI for one song level, with a single static instance set in Awake. When play
 * fails, showPreFail updates the stored high score and, one second later, opens a pre-fail popup.
 * That popup has a five-tick countdown that ends on the level-fail page unless the player pays
 * diamonds to resume. On completion, Showlevelcomplete records the high score, unlocks the next
 * level and shows the complete page after a short delay. High score and stars are kept in
 * PlayerPrefs under the song ID plus "_h" or "_s", and the score is read from
 * RenlatiaCanvasPlayArea.CurrentTilesClickedCount before it is reset to zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayUI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach the current scene's UI.
	/// </summary>
	public static GamePlayUI mee;

	public GameObject[] Stars;

	public GameObject[] LcStars;

	/// <summary>
	/// While true, counterlff skips its tick, which freezes the pre-fail countdown while the
	/// diamond shop or the lives/diamond panels are open.
	/// </summary>
	public bool Dontcountnow;

	public GameObject Particleset;

	public GameObject Clapset;

	public GameObject Sharebutton1;

	public GameObject Sharebutton2;

	public GameObject Unlockalllevelsbtn;

	public GameObject Paperblast;

	public GameObject Bonustextobj;

	public Image Phraseset;

	public Sprite[] Allphraseimgs;

	public GameObject Diamondshop;

	public Image failPopup;

	public Image timerCircle;

	public Image coolPop;

	public Text needForHighScore;

	public Text timerCounterlf;

	public Text inGameCounter;

	public Text Score;

	public Text Bestscore;

	public Text LcScore;

	public Text LcBestscore;

	public Image lockForAllPopupsBG;

	public Text mydiamonds;

	public Text currentPLFCoinsTxt;

	/// <summary>
	/// Price in diamonds to resume from the pre-fail popup; it doubles after each paid resume, so
	/// 5, then 10, then 20.
	/// </summary>
	public int currentPreLFCoins = 5;

	/// <summary>
	/// Countdown value from 0 to 5, shown as text and as the timer circle's fill.
	/// </summary>
	private float counterForLf;

	public GameObject Levelfailpage;

	public GameObject Levelcomplete;

	public GameObject Exitpopup;

	/// <summary>
	/// Counts showCool calls so the popup appears only on every fifth one.
	/// </summary>
	private int coolCount;

	public Animator _Starsetanim;

	private void Awake()
	{
		mee = this;
		failPopup.gameObject.SetActive(false);
		Levelfailpage.SetActive(false);
		Levelcomplete.SetActive(false);
		Exitpopup.SetActive(false);
		Particleset.SetActive(false);
		Clapset.SetActive(false);
		Paperblast.SetActive(false);
		Bonustextobj.SetActive(false);
		Diamondshop.SetActive(false);
		// Without song JSON the scene is treated as edit mode, and this whole UI object is
		// disabled.
		if (!SoundsPage.currentPlayingSongUI.isJsonAvailble)
		{
			base.gameObject.SetActive(false);
			Debug.Log("Edit Mode..! No GameUI");
		}
		coolPop.gameObject.SetActive(false);
		if (ZenritroGameAudioSource.mee)
		{
			ZenritroGameAudioSource.stopBGSound();
		}
		lockForAllPopupsBG.gameObject.SetActive(false);
	}

	public void showPreFail()
	{
		mydiamonds.text = Storemanager.GetDiamonds().ToString();
		lockForAllPopupsBG.gameObject.SetActive(true);
		// Example: stored best 40 and current count 32 gives "ONLY 8 MORE TO REACH HIGHSCORE."; a
		// count at or above the best shows the count itself.
		if (PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_h", 0) > RenlatiaCanvasPlayArea.CurrentTilesClickedCount)
		{
			needForHighScore.text = "ONLY " + (PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_h", 0) - RenlatiaCanvasPlayArea.CurrentTilesClickedCount) + "\n MORE TO REACH HIGHSCORE.";
		}
		else
		{
			needForHighScore.text = "YOUR HIGH SCORE IS " + RenlatiaCanvasPlayArea.CurrentTilesClickedCount;
		}
		if (PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_h", 0) < RenlatiaCanvasPlayArea.CurrentTilesClickedCount)
		{
			PlayerPrefs.SetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_h", RenlatiaCanvasPlayArea.CurrentTilesClickedCount);
		}
		Invoke("delayShowPL", 1f);
	}

	private void delayShowPL()
	{
		currentPLFCoinsTxt.text = currentPreLFCoins.ToString();
		failPopup.gameObject.SetActive(true);
		Dontcountnow = false;
		counterForLf = 0f;
		timerCounterlf.text = string.Empty + counterForLf;
		timerCircle.fillAmount = 0f;
		// Ticks every 1.1 seconds, so with no pauses the fifth tick comes about 5.5 seconds after
		// the popup opens.
		InvokeRepeating("counterlff", 1.1f, 1.1f);
		if (GameConfigs2018.mee)
		{
			GameConfigs2018.mee.showRotationAds(1, AdsPageType.prelf, false);
		}
	}

	private void counterlff()
	{
		// The tick is also skipped while the Reporter instance is shown, and nothing is added to
		// the count.
		if (Reporter.mee != null && Reporter.mee.show)
		{
			return;
		}
		if (Dontcountnow)
		{
			return;
		}
		counterForLf += 1f;
		timerCounterlf.text = string.Empty + counterForLf;
		// Each tick fills a fifth of the circle; at 5 the countdown stops and the fail page opens.
		timerCircle.fillAmount = counterForLf / 5f;
		if (counterForLf == 5f)
		{
			CancelInvoke("counterlff");
			counterForLf = 0f;
			Debug.Log("counterForLf=" + counterForLf);
			Showlevlefailpage();
		}
	}

	public void Showlevlefailpage()
	{
		// Cancelling here matters when the page is opened directly instead of by the countdown's
		// last tick.
		CancelInvoke("counterlff");
		counterForLf = 0f;
		Levelcomplete.SetActive(false);
		failPopup.gameObject.SetActive(false);
		Levelfailpage.SetActive(true);
		Exitpopup.SetActive(false);
		Particleset.SetActive(true);
		Score.text = string.Empty + RenlatiaCanvasPlayArea.CurrentTilesClickedCount;
		Bestscore.text = string.Empty + PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_h", 0);
		RenlatiaCanvasPlayArea.CurrentTilesClickedCount = 0;
		Debug.Log("Showlevlefailpage CurrentTilesClickedCount=0");
		int savedStars = PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_s", 0);
		for (int i = 0; i < Stars.Length; i++)
		{
			Stars[i].SetActive(false);
			// Lights the first savedStars stars; for example, savedStars 2 turns on Stars[0] and
			// Stars[1] and leaves the rest off.
			if (i <= savedStars - 1 && savedStars > 0)
			{
				Stars[i].SetActive(true);
			}
		}
		CancelInvoke("Checksharebuttons");
		// The share buttons show half a second later, and only while the unlock-all button is
		// hidden.
		Invoke("Checksharebuttons", 0.5f);
		if (GameConfigs2018.mee)
		{
			GameConfigs2018.mee.showRotationAds(1, AdsPageType.lf, false);
		}
		Zenritro_FbManager.LogStartedLevel(MenuPage.LevelselectedbyUser, "lf");
	}

	private void Checksharebuttons()
	{
		if (!Unlockalllevelsbtn.activeSelf)
		{
			Sharebutton1.SetActive(true);
			Sharebutton2.SetActive(true);
		}
	}

	public void Showlevelcomplete()
	{
		failPopup.gameObject.SetActive(false);
		Levelfailpage.gameObject.SetActive(false);
		Exitpopup.SetActive(false);
		Particleset.SetActive(true);
		if (PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_h", 0) < RenlatiaCanvasPlayArea.CurrentTilesClickedCount)
		{
			PlayerPrefs.SetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_h", RenlatiaCanvasPlayArea.CurrentTilesClickedCount);
		}
		LcScore.text = string.Empty + RenlatiaCanvasPlayArea.CurrentTilesClickedCount;
		LcBestscore.text = string.Empty + PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_h", 0);
		RenlatiaCanvasPlayArea.CurrentTilesClickedCount = 0;
		Debug.Log("Showlevelcomplete CurrentTilesClickedCount=0");
		int savedStars = PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_s", 0);
		for (int i = 0; i < Stars.Length; i++)
		{
			LcStars[i].SetActive(false);
			if (i <= savedStars)
			{
				LcStars[i].SetActive(true);
			}
		}
		// The complete page itself appears 1.5 seconds later in lfdealyForAnim, after the ad call.
		Invoke("lfdealyForAnim", 1.5f);
		// Unlocks one more level only when the chosen level is at or past the stored unlocked
		// count, so replaying an older level changes nothing.
		if (MenuPage.LevelselectedbyUser >= PlayerPrefs.GetInt(MenuPage.Totallevelsunlocked))
		{
			PlayerPrefs.SetInt(MenuPage.Totallevelsunlocked, PlayerPrefs.GetInt(MenuPage.Totallevelsunlocked) + 1);
		}
		CancelInvoke("Checksharebuttons");
		Invoke("Checksharebuttons", 0.5f);
		Zenritro_FbManager.LogCompletedLevel(MenuPage.LevelselectedbyUser);
	}

	private void lfdealyForAnim()
	{
		if (GameConfigs2018.mee)
		{
			GameConfigs2018.mee.showRotationAds(1, AdsPageType.lc, false);
		}
		Levelcomplete.SetActive(true);
	}

	public void watchVideoClickOnLf()
	{
	}

	public void spendCoinsOnLF()
	{
	}

	public void Gotomenu()
	{
		loadMenu();
		ZenritroGameAudioSource.playClickSound();
	}

	public void Retryclicked()
	{
		// Retry goes through the same menu load as Gotomenu.
		loadMenu();
		ZenritroGameAudioSource.playClickSound();
	}

	public void showCool()
	{
		coolCount++;
		// Resets at five, so the popup jumps on the 5th, 10th, 15th call and so on, and hides
		// after one second.
		if (coolCount == 5)
		{
			coolCount = 0;
			coolPop.gameObject.SetActive(true);
			coolPop.rectTransform.DOLocalJump(new Vector3(0f, 5f, 0f), 5f, 2, 2f).Restart();
			Invoke("hidecool", 1f);
		}
	}

	private void hidecool()
	{
		coolPop.gameObject.SetActive(false);
	}

	public void loadMenu()
	{
		SceneManager.LoadScene("MenuPage");
		Particleset.SetActive(false);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Escape +" + Levelfailpage.activeSelf + " " + Levelcomplete.activeSelf + " " + failPopup.gameObject.activeSelf);
			// Escape opens the exit popup only during live play: no fail page, complete page or
			// pre-fail popup may be showing, and song data must be loaded. The music is paused
			// first, and Hideexitpopup resumes it.
			if (!Levelfailpage.activeSelf && !Levelcomplete.activeSelf && !failPopup.gameObject.activeSelf && SoundsPage.currentPlayingSongUI != null && SoundsPage.currentPlayingSongUI.isJsonAvailble)
			{
				if (SoundsPage.currentPlayingSongUI != null)
				{
					ZenritroGameAudioSource.mee.mySource.Pause();
				}
				Debug.Log("showExitpopup//!");
				ShowExitpopup();
			}
		}
	}

	public void Spendcoinsforresume()
	{
		// If the balance covers the price, the diamonds are deducted, play resumes and the price
		// doubles. Otherwise the shop opens and the countdown is frozen.
		if (Storemanager.GetDiamonds() >= currentPreLFCoins)
		{
			Storemanager.DeductDiamonds(currentPreLFCoins);
			Resumegamenow();
			currentPreLFCoins *= 2;
		}
		else
		{
			Diamondshop.SetActive(true);
			Dontcountnow = true;
		}
		ZenritroGameAudioSource.playClickSound();
	}

	/// <summary>
	/// Stops the countdown, closes every result popup and the lock background, then hands control
	/// back to the play area.
	/// </summary>
	public void Resumegamenow()
	{
		lockForAllPopupsBG.gameObject.SetActive(false);
		CancelInvoke("counterlff");
		Levelcomplete.SetActive(false);
		failPopup.gameObject.SetActive(false);
		Levelfailpage.SetActive(false);
		RenlatiaCanvasPlayArea.resumeContinuePlay();
	}

	public void LivesUp()
	{
		Dontcountnow = false;
		ZenritroGameAudioSource.playClickSound();
	}

	public void LivesDown()
	{
		Dontcountnow = true;
	}

	public void DiamondUp()
	{
		Dontcountnow = false;
		ZenritroGameAudioSource.playClickSound();
	}

	public void DiamondDown()
	{
		Dontcountnow = true;
	}

	public void Hideexitpopup()
	{
		Exitpopup.SetActive(false);
		ZenritroGameAudioSource.mee.mySource.Play();
		ZenritroGameAudioSource.playClickSound();
	}

	public void ShowExitpopup()
	{
		Exitpopup.SetActive(true);
	}

	public void ShowClassetandStarsnow(int Count)
	{
		// The index is zero-based, so Count 0 fires trigger "Star1" and stores at least 1 star for
		// the song; the stored value never goes down.
		Count++;
		_Starsetanim.SetTrigger("Star" + Count);
		Clapset.SetActive(true);
		if (PlayerPrefs.GetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_s", 0) < Count)
		{
			PlayerPrefs.SetInt(SoundsPage.currentPlayingSongUI.myData.songID + "_s", Count);
		}
		inGameCounter.gameObject.SetActive(false);
		// Staggered reveal: particles at 1 second, a random phrase at 2 seconds, and the counter
		// shown again at 3 seconds.
		Invoke("countertextagainShow", 3f);
		Invoke("Showphrasenow", 2f);
		Invoke("Showparticlesnow", 1f);
	}

	private void countertextagainShow()
	{
		inGameCounter.gameObject.SetActive(true);
	}

	private void Showparticlesnow()
	{
		Paperblast.SetActive(true);
	}

	private void Showphrasenow()
	{
		Phraseset.sprite = Allphraseimgs[Random.Range(0, Allphraseimgs.Length)];
		Phraseset.SetNativeSize();
		Phraseset.gameObject.SetActive(true);
	}

	public void ShowBounstextanim(int Number)
	{
		if (Bonustextobj.GetComponent<Text>())
		{
			Bonustextobj.GetComponent<Text>().text = "+" + Number;
		}
		// The bonus is added to the score only when the text object is not already active, while
		// the label is updated either way.
		if (!Bonustextobj.gameObject.activeSelf)
		{
			RenlatiaCanvasPlayArea.CurrentTilesClickedCount += Number;
			Bonustextobj.gameObject.SetActive(true);
		}
	}

	public void CloseDiamondShop()
	{
		Diamondshop.SetActive(false);
	}
}
