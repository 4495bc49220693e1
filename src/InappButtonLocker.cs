/*
 * Binds a UI button to one in-app product. Each non-discount button joins a shared static list,
 * reads its product ID by index from GameConfigs2018, shows a stored price and starts a purchase
 * when clicked. After a purchase, lockMyButton walks the list to refresh every price and disable
 * the matching one-time button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class InappButtonLocker : MonoBehaviour
{
	public Boolean isDiscount;
	/// <summary>
	/// Shared by every instance and only ever grown; destroyed buttons stay in it and are skipped
	/// in lockMyButton.
	/// </summary>
	public static List<InappButtonLocker> AllInappButtons=new List<InappButtonLocker>();
	public Button thisButton;
	public int zeroBasedIndex=-1;
	public Text priceText;
	private String myinappID=String.Empty;

	// Use this for initialization
	void Start ()
	{
	
		if(isDiscount){
			thisButton.onClick.AddListener (TaskOnClick);
		}
		else if(zeroBasedIndex>-1 && thisButton!=null){
			if(!AllInappButtons.Contains(this))
			AllInappButtons.Add (this);
			myinappID=GameConfigs2018.mee.inappIds_All [zeroBasedIndex];
			if(priceText!=null){
				priceText.text=PlayerPrefs.GetString (myinappID, "BUY");
			}

			Debug.Log("myInappID="+myinappID+" onButton="+gameObject.name);
			// A one-time product that was already given leaves the button disabled and greyed, and
			// no click listener is added.
			if (PlayerPrefs.HasKey(myinappID+"onetime")) {
				if(PlayerPrefs.HasKey(myinappID+"given"))
				{
					thisButton.interactable = false;
					if(priceText!=null){
						priceText.color=Color.grey;
					}
					Debug.Log ("Already Purchased At="+zeroBasedIndex);
					return;

				}


			}
			thisButton.onClick.AddListener (TaskOnClick);
		}
		else{
			Zenritro_Utils2018.jarToast ("Check InappButtonLocker inspector on="+gameObject.name);
		}
	}

	void TaskOnClick ()
	{
		Debug.Log ("BUY on ="+zeroBasedIndex+" button="+gameObject.name);
		Zenritro_IABManager.mee.BUY (zeroBasedIndex);

	}

	public static	void lockMyButton(String thisInAppBought){
		for (int i = 0; i < AllInappButtons.Count; i++) {
			if (AllInappButtons [i] != null && AllInappButtons [i].thisButton != null) {
				if (AllInappButtons [i].priceText != null) {
					AllInappButtons [i].priceText.text = PlayerPrefs.GetString (AllInappButtons [i].myinappID, "BUY");

				}

				// Only a button that has an "onetime" key and whose ID matches the bought product
				// is disabled; the others just get their price refreshed.
				if(PlayerPrefs.HasKey(AllInappButtons [i].myinappID+"onetime"))
					if(AllInappButtons [i].myinappID!=String.Empty)
						if (AllInappButtons [i].myinappID == thisInAppBought) {
							AllInappButtons [i].thisButton.interactable = false;
							Debug.Log ("Locked my Button=" + AllInappButtons [i].gameObject.name + " buttonName=" + AllInappButtons [i].thisButton.name);
					}

			} else {
				Debug.Log ("mee="+AllInappButtons[i]);
			}
		}
	}
}
