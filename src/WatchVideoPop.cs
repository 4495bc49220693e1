/*
 * Popup offering a second rewarded video. It hides itself on Awake, and each time it is shown it
 * reports the coins just added and offers double that amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoPop : MonoBehaviour
{
	public static  WatchVideoPop Instance; 
	public Text descriptionTxt;
	void Awake()
	{
		Instance = this;
		CloseMe ();
	}


	void OnEnable()
	{
		if(descriptionTxt)
			descriptionTxt.text = GameConfigs2018.mee.videoRewardCoinsToAdd  + " coins added successfully..\nwatch one more video to get " + (GameConfigs2018.mee.videoRewardCoinsToAdd*2) + " coins" ;

	}

	public void CloseMe()
	{
		gameObject.SetActive (false); 


	}

	public void WatchAndEarnDouble()
	{
		GameConfigs2018.mee.showAnyRewardedVideo(GTARewardType.videoRewardCoinsDouble);
		Debug.Log("Watch video And Earn Double Coins :: InGame ");
		CloseMe ();

	}
}
