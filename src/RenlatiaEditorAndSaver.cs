/*
 * Writes the current song's data as indented JSON into the app's persistent data folder, in a file
 * named by its song ID, and then hides the save button. A static routine deletes the local copy of
 * that JSON and starts a thread that begins an asynchronous download of the same file name from
 * the address built from SoundsPage.s3link.
 */
using UnityEngine;
using System.IO;
using System;
using System.Net;
using System.ComponentModel;
using System.Threading;

public class RenlatiaEditorAndSaver : MonoBehaviour {
	public static RenlatiaEditorAndSaver mee;
	public static bool finishCreateNow = false;
	private string localpathToSaveJson = string.Empty;
	// Use this for initialization
	void Awake(){
		mee = this;
	}
	void Start () {
		Debug.Log ("song name="+ZenritroGameAudioSource.mee.mySource.clip.name);
		// The path is set here, so calling saveToJson before Start would write to an empty path.
		localpathToSaveJson = Application.persistentDataPath+"/"+SoundsPage.currentPlayingSongUI.myData.songID+".json";

	}
	public void saveToJson(){
		string json = JsonUtility.ToJson (SoundsPage.currentPlayingSongUI.myData,true);
		File.WriteAllText (localpathToSaveJson, json);
		Zenritro_Utils2018.jarToast ("saved locally="+localpathToSaveJson,false, false);
        RenlatiaCanvasPlayArea.mee.saveButton.gameObject.SetActive(false);
	}
    static WebClient webClient = new WebClient();
    static Thread thread;


    static string finalFileWithPath;
    static string finalFileToDownloadFromServer;
    static void updateLocalJsonFromServer()
    {
        finalFileWithPath = SongsServerUpdates.getFilePathOfThis(SoundsPage.currentPlayingSongUI.myData.songID + ".json");
        finalFileToDownloadFromServer = SoundsPage.s3link + SoundsPage.currentPlayingSongUI.myData.songID + ".json";
        if (File.Exists(finalFileWithPath))
        {
            File.Delete(finalFileWithPath);
            Debug.Log("deleted old song at..!" + finalFileWithPath);
        }
        
        thread = new Thread(Downloadjson);
        thread.Start();
    }
    static void Downloadjson()
    {
        try
        {
            // DownloadFileAsync returns at once, so this catch only sees errors raised while
            // starting the download.
            webClient.DownloadFileAsync(new Uri(finalFileToDownloadFromServer), finalFileWithPath);
        }
        catch (Exception e)
        {
            Debug.LogError("While downloading Song : " + e.Message);
        }
    }
    void CompletedJsonStorage(object sender, AsyncCompletedEventArgs e)
    {
        Debug.Log("Download Completed in callback=");
        thread.Abort();
    }
}
