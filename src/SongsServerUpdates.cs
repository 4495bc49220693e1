/*
 * Downloads song mp3 files one at a time from SoundsPage.s3link into
 * Application.persistentDataPath and loads saved audio back as AudioClips.
 * updateLocalSongFromServer walks SoundsPage.allSongsUIKeys from counterForDownload up to
 * downLoadTillHere, skipping songs whose sv is current, and starts a WebClient download for the
 * first stale one. The client's progress and completion handlers write only static fields.
 * LateUpdate reads those fields on the main thread: it updates the UI, checks the finished file by
 * loading it, saves the song's sv and, once the client is idle, moves on. Loading from disk runs
 * in a coroutine and reports through one stored callback.
 */
using DG.Tweening;
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SongsServerUpdates : MonoBehaviour
{
    public static SongsServerUpdates mee=null;
    void Awake()
    {
        // Caches persistentDataPath in a static so the static helpers can build paths; until this
        // runs, persistentDP is empty.
        mee = this;
        persistentDP = Application.persistentDataPath;
    }
    public static string persistentDP = string.Empty;
    /// <summary>
    /// One client is shared by all downloads; its handlers are attached once in Start.
    /// </summary>
    public static WebClient webClient = new WebClient();
    static Thread thread;
    static Stopwatch sw;
    /// <summary>
    /// Highest percentage seen for the current file, from 0 to 100; reaching 100 is what LateUpdate
    /// treats as a finished download.
    /// </summary>
    static int downloadData = 0;
    static string DownLoadSpeed = "downloading..!";
    public static int downLoadTillHere = 0;
    static string finalFileWithPath = string.Empty;
    static string finalFileToDownloadFromServer = string.Empty;
    /// <summary>
    /// Set once LateUpdate has taken a finished file, so it is handled only once; Downloadsong
    /// clears it for the next file.
    /// </summary>
    static bool gotIt = false;
    /// <summary>
    /// Index into SoundsPage.allSongsUIKeys that only grows; downLoadTillHere is the exclusive end
    /// of the batch.
    /// </summary>
    public static int counterForDownload = 0;
    public static  PellatoSongDataUI currentUpdatingSongUI = null;
    public Text progressBar;


    // Use this for initialization
    void Start ()
    {
        webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(CompletedSongStorage);
        webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
        UnityEngine.Debug.Log("SongsServerUpdated..!");
    }

    /**** Important-----------------------    Main Methods   -----------------*/
    /**** Important-----------------------    Main Methods   -----------------*/
    /**** Important-----------------------    Main Methods   -----------------*/
    public static string getFilePathOfThis(string fileName)
    {
        // An empty path only raises a toast; Path.Combine then returns the bare file name.
        if (persistentDP == string.Empty)
        {
            Zenritro_Utils2018.jarToast("persistentDP Error..!");
        }
        return Path.Combine(persistentDP, fileName);
    }

    public static void updateLocalSongFromServer(PellatoSongDataUI updatingNowUI)
    {
        // Recurses once per song whose sv is current until a stale one starts a download or the
        // counter reaches downLoadTillHere; e.g. counter 0, limit 3 and the first two current
        // downloads the third. Only sv is checked here, not dv.
        if (!Zenritro_Utils2018.isInternetReachonMainThread)
        {
            Zenritro_Utils2018.jarToast("No Internet!");
            return;
        }
        if (!updatingNowUI.svCheckNeedUP())
        {
            updatingNowUI.isAllUpdated();
            counterForDownload++;
            if (counterForDownload < downLoadTillHere)
            {
                updateLocalSongFromServer(SoundsPage.allSongsUI[SoundsPage.allSongsUIKeys[counterForDownload]]);
            }
            else
            {
                UnityEngine.Debug.Log("All Songs Updated & Uptodate..!...!");
            }
            return;
        }
        UnityEngine.Debug.Log("svneedUP and DownloadingNow=" + updatingNowUI.myData.songID);
        currentUpdatingSongUI = updatingNowUI;
        finalFileWithPath = SongsServerUpdates.getFilePathOfThis(updatingNowUI.songNameWithExtension);
        finalFileToDownloadFromServer = SoundsPage.s3link+ updatingNowUI.myData.songID+ ".mp3";
        if (finalFileWithPath.Length > 2)
        {
            thread = new Thread(Downloadsong);
            thread.Start();
        }
        else
        {
            UnityEngine.Debug.LogError("thread not started=" + finalFileWithPath);
        }
    }//end func

    static void Downloadsong()
    {
        // DownloadFileAsync returns at once, so the transfer carries on through the client's
        // events after this thread method ends.
        try
        {
            sw = new Stopwatch();
            sw.Start();
            DownLoadSpeed = "Downloading..!";
            gotIt = false;
            downloadData = 0;
            webClient.DownloadFileAsync(new Uri(finalFileToDownloadFromServer), finalFileWithPath);
            UnityEngine.Debug.Log("Downloading=" + finalFileToDownloadFromServer);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("Downloadsong Error : " + e.Message);
            sw.Reset();
        }

    }//end fun

    void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        // Speed is bytes received since the stopwatch started, in KB per second; from 1024 it is
        // shown in MB/s, e.g. 2048 KB/s shows as "2.00 mb/s". The stored percentage never goes
        // down.
        if (downloadData < e.ProgressPercentage)
        {
            downloadData = e.ProgressPercentage;
        }
        double speed = e.BytesReceived / 1024d / sw.Elapsed.TotalSeconds;
        string txt = speed < 1024 ? "{0} kb/s" : "{0} mb/s";
        double newSpeed = speed >= 1024 ? (speed / 1024) : (speed);
        DownLoadSpeed = string.Format(txt, newSpeed.ToString("0.00"));
    }

    void CompletedSongStorage(object sender, AsyncCompletedEventArgs e)
    {
        // Success only sets the percentage to 100 and leaves the rest to LateUpdate. On failure
        // with internet reachable, the song is skipped by moving the counter and delayNextCall
        // asks LateUpdate to start the next one; without internet the batch stops here.
        if (e.Error == null)
        {
            sw.Reset();
            DownLoadSpeed = "Completed..!";
            downloadData = 100;
            UnityEngine.Debug.Log("CompletedSongStorage=");
        }
        else
        {

            UnityEngine.Debug.Log("Not CompletedSongStorage=" + e.Error.Message);
            if (!Zenritro_Utils2018.isInternetReachonMainThread)
            {
                Zenritro_Utils2018.jarToast("No Internet!");
                return;
            }

            counterForDownload++;
            if (counterForDownload < downLoadTillHere)
            {
                delayNextCall = 1;
                webClient.Dispose();
            }
            else
            {
                UnityEngine.Debug.Log("All Songs Updated...!");
                webClient.Dispose();
            }

        }
        thread.Abort();
    }

    /// <summary>
    /// When not 0, LateUpdate continues the batch at counterForDownload once webClient.IsBusy is
    /// false.
    /// </summary>
    int delayNextCall = 0;
    void LateUpdate()
    {
        if (progressBar != null)
        {
            progressBar.text = DownLoadSpeed +" , "+ downloadData;
        }

        // A finished file is taken only while RenlatiaCanvasPlayArea.mee is null; otherwise it
        // waits with the percentage at 100 until that changes.
        if (downloadData >= 100 && !gotIt && RenlatiaCanvasPlayArea.mee==null)
        {
            gotIt = true;
            downloadData = 0;
            // The saved file is loaded back as a check; only a clip that loads saves the sv and
            // moves on. If loading fails, currentUpdatingSongUI stays set and the batch does not
            // continue from here.
            mee.loadMyAudioFromLocal(currentUpdatingSongUI.myData.songID, (clip) =>
            {
                if (clip != null)
                {
                    UnityEngine.Debug.Log("got song in Phone=" + clip.length);
                    currentUpdatingSongUI.doneSVUpdate();
                    currentUpdatingSongUI.isAllUpdated();
                    currentUpdatingSongUI = null;
                    counterForDownload++;
                    if (counterForDownload < downLoadTillHere)
                    {
                        UnityEngine.Debug.Log("WebClick is Busy..?" + webClient.IsBusy);
                        delayNextCall = 1;
                        webClient.Dispose();
                    }
                    else
                    {
                        UnityEngine.Debug.Log("All Songs Updated...!");
                        webClient.Dispose();
                    }
                }
            });
        }
        if (!gotIt && currentUpdatingSongUI != null)
        {
            // hundred is a float, so e.g. 42 / 100 gives 0.42 rather than integer 0.
            currentUpdatingSongUI.showProgressMe(downloadData / hundred, DownLoadSpeed);
        }

        // The next song starts only once the client reports it is not busy.
        if (delayNextCall!=0 && !webClient.IsBusy)
        {
            updateLocalSongFromServer(SoundsPage.allSongsUI[SoundsPage.allSongsUIKeys[counterForDownload]]);
            delayNextCall = 0;
        }

    }

    IEnumerator Fade()
    {
        float alpha = 1f;

        while (alpha >= 0)
        {
            yield return null;
            alpha -= 0.1f;
        }
    }

    IEnumerator DoCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(.1f);
        }
    }

    float hundred = 100;





    /**** Important-----------------------    Main Methods   -----------------*/
    /**** Important-----------------------    Main Methods   -----------------*/
    /**** Important-----------------------    Main Methods   -----------------*/

    public delegate void OnSongLoaded(AudioClip done);
    protected OnSongLoaded myCurrentCallBack;
    public void loadMyAudioFromLocal(string songID,OnSongLoaded callbacker)
    {
        // Only one callback is kept: a later call replaces it, and LoadedSong clears it after use
        // so each runs at most once. Sources are tried in order: the mp3 on disk; for the first
        // key in allSongsUIKeys only, a Resources clip named by the ID; otherwise null and a
        // download request, e.g. the song at index 4 asks for 5 songs.
        myCurrentCallBack = callbacker;
        string extension = ".mp3";
        string _songPathLocal = "file:///" + persistentDP + "/" + songID + extension;
        if (isAvailbleInLocal(songID + extension))
        {
            if (songID==SoundsPage.allSongsUIKeys[0])
            {
                UnityEngine.Debug.Log("First song from DP..!");
            }
            StartCoroutine(getThisSong(_songPathLocal));
        }
        else if (songID == SoundsPage.allSongsUIKeys[0])
        {
            UnityEngine.Debug.Log("First song from Resources..!");
            AudioClip clip = Resources.Load(songID, typeof(AudioClip)) as AudioClip;
            // A missing Resources clip, or one of half a second or less, gives only a toast and
            // the callback is not called.
            if (clip != null && clip.length > .5f)
            {
                LoadedSong(clip);
            }
            else
            {
                Zenritro_Utils2018.jarToast("First Song not availble!");
            }
        }
        else
        {
            LoadedSong(null);
            Zenritro_Utils2018.jarToast("Song Not availble" + songID);
            SoundsPage.DownLoadSongsDataTillHere(Array.IndexOf(SoundsPage.allSongsUIKeys,songID) + 1);
        }
    }

    void LoadedSong(AudioClip downloaded)
    {
       
        if (myCurrentCallBack!=null)
        {
            myCurrentCallBack(downloaded);
            myCurrentCallBack = null;
        }
    }

    IEnumerator getThisSong(string _songPathLocal)
    {
        WWW tempw = new WWW(_songPathLocal);
        yield return (tempw);
        if (tempw.error == null)
        {
            UnityEngine.Debug.Log("got song=" + _songPathLocal);
            var _file = tempw.audioClip;
            UnityEngine.Debug.Log("songLenght=" + _file.length);
            if (_file.length>10)
            {
                LoadedSong(_file);
            }
            else
            {
                Zenritro_Utils2018.jarToast("songLength=" + _file.length,true);
                LoadedSong(null);
            }
        }
        else
        {
            UnityEngine.Debug.Log("error getting song " + tempw.error);
            LoadedSong(null);
        }
    }//end coroutine


    public static bool isAvailbleInLocal(string songIDWithExtension)
    {
        // Checks the same path loadMyAudioFromLocal loads from, joined with '/'.
        string _songPathLocal = persistentDP + "/" + songIDWithExtension;
        UnityEngine.Debug.Log("checkAvailble=" + _songPathLocal);
        return File.Exists(_songPathLocal);
    }

    public static string getMyJsonOnlyForEditor(string fileNameWithExtension)
    {
        // Reads the whole file from persistentDataPath, or returns an empty string with a toast
        // when it is absent.
        string realFilePath = SongsServerUpdates.getFilePathOfThis(fileNameWithExtension);
        if (File.Exists(realFilePath))
        {
            return File.ReadAllText(realFilePath);
        }
        else
        {
            Zenritro_Utils2018.jarToast("Not found Json=" + fileNameWithExtension);
            return string.Empty;
        }
    }

}
