/*
 * Drives the social buttons. Each action opens a page, records a PlayerPrefs flag, refreshes the
 * discount popup and, three seconds later, sends a coin bonus to GameConfigs2018. Button labels
 * come from socialAmountsLocal, read with the same index as allTxts, so that list needs at least
 * as many entries as allTxts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class NewUI : MonoBehaviour
{
	public static bool needSocial=true;
	public static string rated="ratedNew";
	public static string liked="liked";
	public static string unlocked="unlocked";
	public static string followed="followed";
	public static string subscribed="subscribed";

	public static NewUI Instance;

	public Text[] allTxts;

	/// <summary>
	/// Index 0 is the subscribe bonus, 1 the like bonus and 2 the follow bonus.
	/// </summary>
	public List<int> socialAmountsLocal;

	void Awake()
	{
		Instance = this;
		HideNewAllUI ();
		if(socialAmountsLocal==null || socialAmountsLocal.Count==0)
		{
			Zenritro_Utils2018.jarToast("Pls change socialAmountsLocal in NewUI");
		}
	}

	void OnEnable ()
	{
		Debug.Log("OnEnable");

	}

	void OnDisable()
	{
		SetBtnEnableStatus ();

	}
	

	public void ShowBanner()
	{

	}

	public void HideBanner()
	{

	}


	public void HideNewAllUI()
	{
		HideBanner ();
		SetBtnEnableStatus ();
		Debug.Log ("--HideNewAllUI");
		
	}
	public void Subscribe()
	{
		Application.OpenURL ("https://www.youtube.com/user/examplestudio/feed");
		SetStatus (subscribed, true);
		StartCoroutine(BonusCash(socialAmountsLocal[0]));
		if(DiscountPopup.Instance!=null)
		{
			DiscountPopup.Instance.refreshButtons();
		}

	}

	public void Follow()
	{
		Application.OpenURL ("https://twitter.com/examplestudio");
		SetStatus (followed, true);
		StartCoroutine(BonusCash(socialAmountsLocal[2]));
		if(DiscountPopup.Instance!=null)
		{
			DiscountPopup.Instance.refreshButtons();
		}

	}

	public void LikeGame()
	{
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
		SetStatus (liked, true);
		StartCoroutine(BonusCash(socialAmountsLocal[1]));
		if(DiscountPopup.Instance!=null)
		{
			DiscountPopup.Instance.refreshButtons();
		}

	}

	public void SetStatus(String str,Boolean status)
	{
		// The flag is always stored as "true" under the given key.
		PlayerPrefs.SetString (str , "true");
		SetBtnEnableStatus();
	}
	/// <summary>
	/// Runs on this component, so deactivating the object during the three-second wait stops it and
	/// no coins are sent.
	/// </summary>
	IEnumerator BonusCash(Int32 amount)
	{
		yield return new WaitForSeconds(3);
		AddCoins (amount);
	}

	void SetBtnEnableStatus()
	{
		Debug.Log ("-->> Need Social"+needSocial);
		for (int i = 0; i < allTxts.Length; i++)
		{
			// With needSocial off, each label's parent is hidden instead of offering coins.
			if(needSocial)
			{
				allTxts [i].text = "Get " + socialAmountsLocal [i] + " Coins";
				allTxts [i].transform.parent.gameObject.SetActive(true);
			}
			else
			{
				allTxts [i].text = " For \nupdates";
				allTxts [i].transform.parent.gameObject.SetActive(false);
			}


		}
			
	}

	public void AddCoins(Int32 addedcoins=0)
	{
		GameConfigs2018.mee.SendMessage ("AddCoinsCallBack", addedcoins);
	}


}
