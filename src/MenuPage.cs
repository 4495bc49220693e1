/*
 * Drives the main menu and switches between it and the songs, store and settings pages. Awake
 * creates a toaster if none exists, hides the black background, seeds the unlocked-levels key and
 * turns on tester mode when no config object exists. Start creates any missing sound page and
 * audio object, then shows the menu or the songs page depending on the static IsFromIngame flag.
 * Each button handler slides its own panel in with iTween and sends the others off to x 1000 or
 * -1000, using a near-instant time when a page already sits beyond x 7 or -7.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPage : MonoBehaviour {

	public Transform _menuPage; 
    public GameObject menuBlackBg;
    public static MenuPage me; 
    public Camera UIcam;
    public static bool IsFromIngame = false;
    public GameObject Home;
    public GameObject songs ;
    public GameObject Settings ;
    public GameObject deleteChacheBtn;
    public GameObject toasterRef;
    public GameObject Gemsbtn;
    
    public GameObject soundsPageRef;
    public GameObject soundAndSongsRef;

    public GameObject menuButtons;
    public Text songNameTxt;

    public static string Totallevelsunlocked = "Totallevelsunlocked"; 
    public static int LevelselectedbyUser = 1;
    public static int Songcount;


    void Awake()
    {
        if (Toaster.mee == null)
        {
            Instantiate(toasterRef);
        }
        print(".......................");
        // An alpha of 0 over 0.01 seconds hides the background almost at once.
        iTween.FadeTo(menuBlackBg.transform.gameObject, iTween.Hash("alpha", 0, "time", 0.01f));
        

        // Set only when absent, so saved progress survives; a first run starts with 1 level
        // unlocked.
        if (!PlayerPrefs.HasKey(Totallevelsunlocked))
        {
            PlayerPrefs.SetInt(Totallevelsunlocked, 1);
        }

        if (GameConfigs2018.mee == null)
        {
            GameConfigs2018.isTester = true; 
            Zenritro_Utils2018.jarToast("istester..TRUE");
        }

        Zenritro_Utils2018.checkInternetReachble();
    
    }


	// Use this for initialization
	void Start () 
    {
        // In editor or testing mode, the saved unlock count is overwritten with 1000 on every
        // Start.
        deleteChacheBtn.GetComponentInChildren<Toggle>().isOn = ZenritroGameAudioSource.ISEditorMode; 
        if (ZenritroGameAudioSource.ISEditorMode || ZenritroGameAudioSource.testing)
        {
            PlayerPrefs.SetInt(Totallevelsunlocked, 1000);
            deleteChacheBtn.SetActive(true);
        }
        // me is assigned in Start, not Awake, so other scripts' Awake methods cannot read it yet.
        me = this;
        if (SoundsPage.mee == null)
        {
            Instantiate(soundsPageRef);
        }
        if (ZenritroGameAudioSource.mee == null)
        {
            Instantiate(soundAndSongsRef);
        }

        // IsFromIngame is static and is not reset here, so its value carries across scene loads.
        if (!IsFromIngame)
        {
            OpenPage();
        }
        else
        {
            SongsBtn();
        }

        if (GameConfigs2018.mee)
        {
            GameConfigs2018.mee.showRotationAds(0,AdsPageType.menu);
        }

        SoundsPage.isClicked = false;
	}
    public void doCheckFirstSong()
    {
        // On a first run the song at index 0 is used and its ID is saved; later runs look up the
        // saved ID instead.
        if (!PlayerPrefs.HasKey("lastsong"))
        {
            SoundsPage.currentPlayingSongUI = SoundsPage.getMySongUIOfThis(0);
            if (SoundsPage.currentPlayingSongUI != null)
            {
                PlayerPrefs.SetString("lastsong", SoundsPage.currentPlayingSongUI.myData.songID);
            }
            songNameTxt.text = SoundsPage.getMySongUIOfThis(SoundsPage.allSongsUIKeys[0]).displayName; 
        }
        else
        {
            string lastSongID = PlayerPrefs.GetString("lastsong");
            Debug.Log("getting last song="+lastSongID);
            SoundsPage.currentPlayingSongUI = SoundsPage.getMySongUIOfThis(lastSongID);
            songNameTxt.text = SoundsPage.currentPlayingSongUI.displayName;
        }
    }
    public void OpenPage()
    {
        Debug.Log("OpenMenuPage");
        doCheckFirstSong();
        iTween.MoveTo(_menuPage.gameObject, iTween.Hash("x", 0, "time",1, "islocal", true));
    }
    public void ClosePage()
    {
        iTween.MoveTo(_menuPage.transform.gameObject, iTween.Hash("x", -1000, "time",1, "islocal", true));
    }

	// OnButton Clicked 
	public void PlayBtn(){
        // Invoke finds the method by its string name, so renaming PlayAreaFun stops this call
        // without a compile error.
        Invoke("PlayAreaFun",0.1f);
        
	}

    void PlayAreaFun()
    {
        OpenPage();

        if (SoundsPage.currentPlayingSongUI != null)
        {
            print("Going to direct Song=" + SoundsPage.currentPlayingSongUI.myData.songID);
            SoundsPage.currentPlayingSongUI.clickOnThis();
        }
        else
        {
            Zenritro_Utils2018.jarToast("song not availble..!");
        }
    }

    public void HomeBtn()
    {
        OpenPage();
        SettingPage.mee.ClosePage(1000, 1f);
        // A page whose world x is -7 or less is closed in 0.001 seconds, otherwise over 1 second;
        // for example, x = -8 gives the near-instant move.
        if (SoundsPage.mee._soundsPage.transform.position.x <= -7)
        {
            SoundsPage.mee.ClosePage(1000, 0.001f);
        }
        else
        {
            SoundsPage.mee.ClosePage(1000, 1f);
        }
        
        // The three nav buttons drop to y -560 and the gems button rises to 580; SongsBtn pushes
        // them further, to -1000 and 1000.
        iTween.MoveTo(Home.gameObject, iTween.Hash("y", -560, "time", 1, "islocal", true));
        iTween.MoveTo(songs.gameObject, iTween.Hash("y", -560, "time", 1, "islocal", true));
        iTween.MoveTo(Settings.gameObject, iTween.Hash("y", -560, "time", 1, "islocal", true));
        iTween.MoveTo(Gemsbtn.gameObject, iTween.Hash("y", 580, "time", 1, "islocal", true));
    }
    public void SongsBtn()
    {
        SoundsPage.mee.OpenPage();
        ClosePage();
        if (StorePage.mee)
        {
            if (StorePage.mee.TaskPage.transform.position.x <= -7)
            {
                StorePage.mee.ClosePage(1000, 0.001f);
            }
            else
            {
                StorePage.mee.ClosePage(1000, 1f);
            }
        }

        // Unlike StorePage.mee, SettingPage.mee is used without a null check.
        if (SettingPage.mee.SettingsPage.transform.position.x <= -7)
        {
            SettingPage.mee.ClosePage(1000, 0.001f);
        }
        else
        {
            SettingPage.mee.ClosePage(1000, 1f);
        }
		iTween.MoveTo(Home.gameObject, iTween.Hash("y", -1000, "time",1, "islocal", true));
        iTween.MoveTo(songs.gameObject, iTween.Hash("y", -1000, "time", 1, "islocal", true));
        iTween.MoveTo(Settings.gameObject, iTween.Hash("y", -1000, "time", 1, "islocal", true));
        iTween.MoveTo(Gemsbtn.gameObject, iTween.Hash("y", 1000, "time", 1, "islocal", true));
        // Songcount is static and counts every SongsBtn call, including the one from Start. From
        // the fourth call on, the unlock popup shows whenever fewer levels are unlocked than there
        // are songs: with 20 songs and 5 unlocked, it appears.
        Songcount++;
        if (Songcount >= 4)
        {
            if (SoundsPage.mee)
            {
                if (PlayerPrefs.GetInt(Totallevelsunlocked) < SoundsPage.Totalnoofsongs)
                {
                    SoundsPage.mee._unlockallpopup.gameObject.SetActive(true);
                }
            }
        }
    }
    public void TaskBtn()
    {
        StorePage.mee.OpenPage();
        SettingPage.mee.ClosePage(1000, 1f);
        ClosePage();
        // This mirrors HomeBtn: a page at world x 7 or more is closed toward -1000 almost at once.
        if (SoundsPage.mee._soundsPage.transform.position.x >= 7)
        {
            SoundsPage.mee.ClosePage(-1000, 0.001f);
        }
        else
        {
            SoundsPage.mee.ClosePage(-1000, 1f);
        }
    }
    public void SettingBtn()
    {
        ClosePage();
        if (SoundsPage.mee._soundsPage.transform.position.x >= 7)
        {
            print ("\\\\\\\\\\\\\\\\\\\\");
            SoundsPage.mee.ClosePage(-1000, 0.01f);
        }
        else
        {
            print ("//////////////////////////");
            SoundsPage.mee.ClosePage(-1000, 1f);
        }
        SettingPage.mee.OpenPage();
    }
    public void LevelsInfo()
    {

    }
    public void LivesInfo()
    {

    }
    public void DiamondsInfo()
    {

    }
    public void LeaderBoard()
    {

    }

    /// <summary>
    /// Clears every key, including the unlocked count and the last song, so the next Awake seeds
    /// the count back to 1.
    /// </summary>
    public void DeleteCacheForEditor()
    {
        PlayerPrefs.DeleteAll();
    }

    public void OnChangeEditorMode(Toggle myT)
    {
        Debug.LogError("editormode;changed"+myT.isOn);
        // Only the static flag changes here; Start reads it again the next time the menu loads.
        ZenritroGameAudioSource.ISEditorMode = myT.isOn;
    }

}
