/*
 * Runs a cross-promotion task. A key given to setMyTaskKey stores the target game ID, the reward,
 * the prompt text and the store search keyword in PlayerPrefs. The popup shows one of four states
 * from those prefs. The check button first sends the player to the store; on a later press it
 * checks whether the target game is installed and grants the reward. Progress lives in the
 * "status2018" pref, moving from empty to "okayclicked" to "completed".
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Prime31;
using System.Collections.Generic;

public class Tasksetup : MonoBehaviour {
	public  static Tasksetup mee;
	// Use this for initialization
	void Awake () {
		// "no" marks that no task has been set, which openPopupOfTask shows as the no-task state.
		if(!PlayerPrefs.HasKey("taskreward"))PlayerPrefs.SetString("taskreward","no");
		mee=this;
	}
	void Start () {
		myText.text = PlayerPrefs.GetString("mytextfortask","Get Reward Now..!");
	
	}
	public Button checkStatus_L;
	public Text myText;
	public Image popupOfTask_L;
	public Text keywordOfTask_L;
	public Text headingTxt_L;
	public Image myIcon_L;
	public Image noTask_L;
	public void onDownLoadCheckClick()
	{
		if(PlayerPrefs.GetString("status2018") == "okayclicked")
		{
			if(Zenritro_Utils2018.isGameInstalled(PlayerPrefs.GetString("currentgameid"))){
				Zenritro_Utils2018.jarToast("Thank you");
				giveTaskRewardNow();
				PlayerPrefs.SetString("status2018","completed");
				checkStatus_L.gameObject.SetActive(false);	
				noTask_L.gameObject.SetActive(true);			
			}
			else
			{
				
				Zenritro_Utils2018.jarToast("Complete task to get reward..!");
				// A keyword containing a dot opens the store search with an empty query instead of
				// the keyword.
				if(PlayerPrefs.GetString("keywordtask","Example Studio").Contains("."))
				{
					Application.OpenURL("market://search?q=");
				}
				else
				{
					Application.OpenURL("market://search?q="+PlayerPrefs.GetString("keywordtask", "Example Studio"));
				}
			}
		}
		else
		{
			// First press: record the click so the next press checks the install instead of
			// searching again.
			PlayerPrefs.SetString("status2018","okayclicked");
			if(PlayerPrefs.GetString("keywordtask","Example Studio").Contains("."))
			{
				Application.OpenURL("market://search?q=");
			}
			else
			{
				Application.OpenURL("market://search?q="+PlayerPrefs.GetString("keywordtask", "Example Studio"));
			}
			checkStatus_L.GetComponentInChildren<Text>().text = "Confirm";
		}
		
	}
	public void openPopupOfTask()
	{
		popupOfTask_L.gameObject.SetActive(true);
		if(PlayerPrefs.GetString("taskreward")=="no")
		{
			Debug.Log("taskreward no");
			headingTxt_L.text ="No Task to complete at this time."; 
			noTask_L.gameObject.SetActive(true);
			checkStatus_L.gameObject.SetActive(false);


		}
		else if(PlayerPrefs.GetString("status2018") == "completed")
		{
			Debug.Log("status2018 completed");
			headingTxt_L.text = "Task Completed";
			checkStatus_L.gameObject.SetActive(false);
			noTask_L.gameObject.SetActive(true);


		}
		else if(PlayerPrefs.GetString("status2018") == "okayclicked")
		{
			keywordOfTask_L.text = PlayerPrefs.GetString("keywordtask");
			headingTxt_L.text = "TASK TO COMPLETE";
			checkStatus_L.gameObject.SetActive(true);
			checkStatus_L.GetComponentInChildren<Text>().text = "Confirm";

		}
		else
		{
			headingTxt_L.text = "Task to complete.";
			keywordOfTask_L.text = PlayerPrefs.GetString("keywordtask");
			checkStatus_L.gameObject.SetActive(true);
			noTask_L.gameObject.SetActive(false);
			checkStatus_L.GetComponentInChildren<Text>().text = "Go to PlayStore";
		}

		if(GameConfigs2018.myImgSprite!=null)
		{
			mee.myIcon_L.sprite = GameConfigs2018.myImgSprite;
		}
	}
	public void closePopup()
	{
		popupOfTask_L.gameObject.SetActive(false);
	}
	public static void setMyTaskKey(string key)
	{
		// Needs at least four underscore-separated parts, read as game ID, reward, prompt text and
		// keyword; for example "a_3_text_word" sets game "a" and reward "3", and any extra parts
		// are ignored.
		if(key.Split('_').Length>3)
		{
			// A task for another game starts over.
			if(PlayerPrefs.GetString("currentgameid")!=key.Split('_')[0])PlayerPrefs.SetString("status2018",string.Empty);
			PlayerPrefs.SetString("currentgameid",key.Split('_')[0]);
			PlayerPrefs.SetString("taskreward",key.Split('_')[1]);
			PlayerPrefs.SetString("mytextfortask",key.Split('_')[2]);
			PlayerPrefs.SetString("keywordtask",key.Split('_')[3]);
			if(mee!=null)	mee.myText.text = PlayerPrefs.GetString("mytextfortask","Get Reward Now..!");
		}
		else
		{
			Zenritro_Utils2018.jarToast("wrong task key..!");
		}
	}

	void giveTaskRewardNow()
	{
		// The stored reward is 1-based: "3" gives index 2, granted as inappIds_All[2] through the
		// purchase callback. A value past the end of the product list and at least 11, such as
		// "500", becomes index 499 and is then turned back into 500 coins.
		int rewardIndex=int.Parse(PlayerPrefs.GetString("taskreward"))-1;
		if(rewardIndex>-1 && rewardIndex<GameConfigs2018.mee.inappIds_All.Length)
		{
			GooglePurchase purchase = new GooglePurchase(new Dictionary<string, object>());
			purchase.productId = GameConfigs2018.mee.inappIds_All[rewardIndex];
			GameConfigs2018.fromPromo=true;
			GameConfigs2018.mee.SendMessage("InappSuccessCallBacks", purchase);
		}
		else if(rewardIndex>=10){
				rewardIndex=rewardIndex+1;
			GameConfigs2018.mee.SendMessage("AddCoinsCallBack",rewardIndex);
		}
		else{
			Zenritro_Utils2018.jarToast("TaskKey Issue, \n don't have inapps at "+rewardIndex);
		}
	}



}
