/*
 * Drives one song entry in a song list: it shows lock state, stars, high score and a download
 * progress bar, and starts play when tapped. initData stores the server sv and dv strings in
 * _serverSV and _serverDV. The check and done methods compare these with, or copy them into,
 * PlayerPrefs entries keyed by the song ID plus "sv" or "dv", so initData must run first.
 * SongsServerUpdates reports download progress through showProgressMe and saves the server sv with
 * doneSVUpdate. On a tap, clickOnThis loads the audio from local storage, parses the level JSON,
 * hands itself and its loop values to static fields and loads the next scene in the build order.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PellatoSongDataUI : MonoBehaviour
{
    public GameObject Lockset;
    public GameObject Unlockset;
    [HideInInspector]
    public PellatoSongData myData;
    public AudioClip myClip;
    [SerializeField]
    Image progressBarParent;
    [SerializeField]
    Image progressBar;
    [SerializeField]
    Text progressTxt;
    [SerializeField]
    Text songNameTxt;
    [SerializeField]
    Image needToUpdateImg;
    [SerializeField]
    Image editLevel;
    public bool isJsonAvailble;
    bool inited;
    public GameObject[] Stars;
    public Text myHighScore;
    public int Currentlevelnumber;
    public Image shareToUnlockImg;
    public string displayName = string.Empty;
    [HideInInspector]
    public string songNameWithExtension = string.Empty;
    /// <summary>
    /// Three loop values, filled by setMyLoops, that clickOnThis hands to
    /// RenlatiaCanvasPlayArea.loops when the song starts.
    /// </summary>
    public float[] myloops = new float[] { 0.95f, 1.15f, 1.35f };
    string _serverSV = string.Empty;
    string _serverDV = string.Empty;

    void Awake()
    {
        // myData needs an instance before initData writes its songID; the loops are reset to the
        // same three defaults as the field initializer.
        myData = new PellatoSongData();
        myloops = new float[] { 0.95f, 1.15f, 1.35f };
    }

    void Start()
    {
        // inited is set at the end of initData, so stars and score are refreshed here only if
        // initData ran before Start.
        if (inited)
        {
            updateMyStarsAndScore();
        }
    }

    public void clickOnThis()
    {
        // Checks run in order: a locked entry outside editor mode starts purchase 3 and stops; a
        // repeat tap while SoundsPage.isClicked is set is ignored; the song now downloading is
        // ignored; a song with no saved "sv" key asks SoundsPage to download up to this level
        // number instead of playing.
        if (NavigateButtons.Obj)
        {
            NavigateButtons.Obj.Buttonsound();
        }
        if (Lockset.activeSelf && !ZenritroGameAudioSource.ISEditorMode)
        {
            Zenritro_IABManager.mee.BUY(3);
            return;
        }
        if (SoundsPage.isClicked)
        {
            Debug.Log("again click..! noo..");
            return;
        }
        Debug.Log("clickedon..!" + myData.songID + " isAllUpdated=" + isAllUpdated());
        if (SongsServerUpdates.currentUpdatingSongUI != null && SongsServerUpdates.currentUpdatingSongUI.myData.songID == myData.songID)
        {
            Debug.Log("Still Loading..!");
            return;
        }
        if (!PlayerPrefs.HasKey(myData.songID + "sv"))
        {
            Zenritro_Utils2018.jarToast("Updating Song..!", false, false);
            SoundsPage.DownLoadSongsDataTillHere(Currentlevelnumber);
            return;
        }
        // Everything else happens in the callback, which gets null when no clip loads; then
        // nothing changes and no scene is loaded.
        SongsServerUpdates.mee.loadMyAudioFromLocal(myData.songID, (clip) =>
        {
            myClip = clip;
            if (myClip == null)
            {
                return;
            }
            ZenritroGameAudioSource.mee.mySource.clip = myClip;
            string json;
            // In editor mode the level JSON is read from a file in persistentDataPath; otherwise
            // it comes from PlayerPrefs under songID plus "_json".
            if (ZenritroGameAudioSource.ISEditorMode)
            {
                json = SongsServerUpdates.getMyJsonOnlyForEditor(myData.songID + ".json");
            }
            else
            {
                json = PlayerPrefs.GetString(myData.songID + "_json");
            }
            // A JSON string of five characters or fewer counts as missing; the song still starts,
            // with isJsonAvailble false.
            if (!string.IsNullOrEmpty(json) && json.Length > 5)
            {
                // Parsing replaces myData as a whole, so songID from here on is whatever the JSON
                // holds.
                myData = JsonUtility.FromJson<PellatoSongData>(json);
                if (myData != null)
                {
                    Debug.Log("isJsonAvailble=myData=" + myData.songID);
                    isJsonAvailble = true;
                }
                else
                {
                    myData = new PellatoSongData();
                    isJsonAvailble = false;
                    Debug.LogError("FromJson<PellatoSongData> Error");
                }
            }
            else
            {
                Zenritro_Utils2018.jarToast("Json Not Availble", false, false);
                isJsonAvailble = false;
            }
            SoundsPage.currentPlayingSongUI = this;
            RenlatiaCanvasPlayArea.loops = myloops;
            // Loads the scene whose build index follows the current one; the static fields around
            // this call are set in the same callback.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            SoundsPage.isClicked = true;
            MenuPage.LevelselectedbyUser = Currentlevelnumber;
            MenuPage.IsFromIngame = true;
        });
    }

    public void setMyLoops(string loopsString)
    {
        // Expects three floats split by '|', e.g. "1|1.2|1.4" sets the loops to 1, 1.2 and 1.4. A
        // short or unparsable string logs an error; values parsed before the failure stay written
        // and the rest keep their earlier values.
        try
        {
            string[] parts = loopsString.Split('|');
            myloops[0] = float.Parse(parts[0]);
            myloops[1] = float.Parse(parts[1]);
            myloops[2] = float.Parse(parts[2]);
        }
        catch (Exception e)
        {
            Debug.LogError("loops formate exception " + e.Message);
        }
    }

    public bool initData(string songID, string sv, string dv)
    {
        // Returns true only when both sv and dv differ from the saved values; one stale value
        // alone gives false. In editor mode with the mp3 already on disk, the saved dv is first
        // overwritten with the server value, so dv then matches and the result is false.
        bool needsUpdate = false;
        myData.songID = songID;
        songNameWithExtension = songID + ".mp3";
        _serverSV = sv;
        _serverDV = dv;
        if (ZenritroGameAudioSource.ISEditorMode && SongsServerUpdates.isAvailbleInLocal(songNameWithExtension))
        {
            PlayerPrefs.SetString(myData.songID + "dv", _serverDV);
            editLevel.gameObject.SetActive(true);
        }
        else
        {
            editLevel.gameObject.SetActive(false);
        }
        isJsonAvailble = false;
        songNameTxt.text = displayName;
        if (svCheckNeedUP() && dvCheckNeedUP())
        {
            needsUpdate = true;
        }
        updateMyStarsAndScore();
        inited = true;
        return needsUpdate;
    }

    public void updateMyStarsAndScore()
    {
        // Stars are saved under songID plus "_s", high score under "_h". With three Stars and a
        // count of 2, indices 0 and 1 show and 2 is hidden; a count of 0 or less hides all.
        int starsCount = PlayerPrefs.GetInt(myData.songID + "_s", 0);
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(false);
            if (i <= starsCount - 1 && starsCount > 0)
            {
                Stars[i].SetActive(true);
            }
        }
        myHighScore.text = "HIGH SCORE : " + PlayerPrefs.GetInt(myData.songID + "_h", 0).ToString();
    }

    public bool svCheckNeedUP()
    {
        // Any difference between the saved and server strings counts as needing an update.
        bool needUP = true;
        if (PlayerPrefs.GetString(myData.songID + "sv") == _serverSV)
        {
            needUP = false;
        }
        return needUP;
    }

    public void doneSVUpdate()
    {
        // _serverSV stays empty until initData sets it, so saving is refused before then; after
        // saving, isAllUpdated refreshes the icon and progress bar.
        if (_serverSV == string.Empty)
        {
            Zenritro_Utils2018.jarToast("Piano:not called svCheck=" + myData.songID, false, false);
            return;
        }
        PlayerPrefs.SetString(myData.songID + "sv", _serverSV);
        isAllUpdated();
    }

    public bool dvCheckNeedUP()
    {
        bool needUP = true;
        if (PlayerPrefs.GetString(myData.songID + "dv") == _serverDV)
        {
            needUP = false;
        }
        return needUP;
    }

    public void doneDVUpdate()
    {
        if (_serverDV == string.Empty)
        {
            Zenritro_Utils2018.jarToast("Piano:not called init=" + myData.songID, false, false);
            return;
        }
        PlayerPrefs.SetString(myData.songID + "dv", _serverDV);
        isAllUpdated();
    }

    public bool isAllUpdated()
    {
        // True only when both sv and dv match; the update icon and progress bar are hidden only in
        // that case, so every call also refreshes them.
        bool allUpdated = false;
        if (!svCheckNeedUP() && !dvCheckNeedUP())
        {
            allUpdated = true;
            needToUpdateImg.gameObject.SetActive(false);
            progressBarParent.gameObject.SetActive(false);
        }
        else
        {
            needToUpdateImg.gameObject.SetActive(true);
            progressBarParent.gameObject.SetActive(true);
        }
        return allUpdated;
    }

    public void showProgressMe(float scaleVal, string speedText)
    {
        // Scales the bar along x only; SongsServerUpdates passes the percentage divided by 100,
        // e.g. 0.42 for 42 percent.
        progressBar.transform.localScale = new Vector3(scaleVal, 1f, 1f);
        progressTxt.text = speedText;
    }

    public void iChangedInLocal()
    {
        // A saved dv unlike the server value makes dvCheckNeedUP return true, so the data counts
        // as stale at the next check.
        PlayerPrefs.SetString(myData.songID + "dv", "xyz changes");
    }

    public void CheckLockStatus()
    {
        // Starts from the locked look (black, name at 0.4 alpha, no progress bar), then unlocks if
        // Currentlevelnumber is at most the int saved under the key held in
        // MenuPage.Totallevelsunlocked; e.g. level 5 with 5 saved opens, level 6 falls through to
        // the share check.
        Lockset.SetActive(true);
        Unlockset.SetActive(false);
        GetComponent<Image>().color = Color.black;
        songNameTxt.color = Color.black;
        Color nameColor = songNameTxt.color;
        nameColor.a = 0.4f;
        songNameTxt.color = nameColor;
        progressBarParent.gameObject.SetActive(false);
        if (Currentlevelnumber <= PlayerPrefs.GetInt(MenuPage.Totallevelsunlocked))
        {
            Lockset.SetActive(false);
            Unlockset.SetActive(true);
            GetComponent<Image>().color = Color.white;
            isAllUpdated();
            nameColor = Color.white;
            nameColor.a = 1f;
            songNameTxt.color = nameColor;
            shareToUnlockImg.gameObject.SetActive(false);
        }
        else
        {
            chckShareToUnlock();
        }
    }

    public void chckShareToUnlock()
    {
        // Only songs listed in SoundsPage.shareToUnlockInThis change here: they lose the lock
        // overlay and show the share icon until a "shareunlock" key exists for the song, then get
        // the unlocked look.
        if (Array.IndexOf(SoundsPage.shareToUnlockInThis, myData.songID) > -1)
        {
            Lockset.SetActive(false);
            if (!PlayerPrefs.HasKey(myData.songID + "shareunlock"))
            {
                shareToUnlockImg.gameObject.SetActive(true);
            }
            else
            {
                shareToUnlockImg.gameObject.SetActive(false);
                Lockset.SetActive(false);
                Unlockset.SetActive(true);
                GetComponent<Image>().color = Color.white;
                isAllUpdated();
                Color nameColor = Color.white;
                nameColor.a = 1f;
                songNameTxt.color = nameColor;
            }
        }
        else
        {
            shareToUnlockImg.gameObject.SetActive(false);
        }
    }

    public void shareNow()
    {
        // The song is marked unlocked 3 seconds after sharing starts, and its look is rechecked 2
        // seconds after that.
        GameConfigs2018.mee.shareFB(string.Empty);
        Invoke("unlockthisNow", 3f);
    }

    void unlockthisNow()
    {
        PlayerPrefs.SetInt(myData.songID + "shareunlock", 1);
        Invoke("chckShareToUnlock", 2f);
    }
}
