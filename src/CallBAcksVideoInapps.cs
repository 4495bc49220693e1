/*
 * Receives completion callbacks from rewarded video ads and successful Google Play purchases, and
 * applies the matching reward. VideoWatchedCallBacks picks the reward from the static
 * GameConfigs2018.currentRewardDetrails, so that field must be set before the ad's callback fires.
 * InappSuccessCallBacks matches the product id against the configured ids, grants the product, and
 * may store the no-ads flag. AddCoinsCallBack is the shared route for coin rewards: it credits
 * diamonds through Storemanager and refreshes the store buttons. Each UI singleton is null-checked
 * before use, so the callbacks work in scenes where that UI is absent.
 */
using Prime31;
using UnityEngine;

/// <summary>
/// This script is used to control the ads action and inapp purchase actions also.
/// Main concept here is this script holids all the callback events from ads functions.
/// </summary>
public class CallBAcksVideoInapps : MonoBehaviour
{
	#region Video_Ads_CallBack Function

	/// <summary>
	/// This called about the video watched gamets and ul pass the action where ever ul define this callBackFunction in "callBackFunctionToSent" 
	/// while chalng the ads Function.
	/// </summary>
	/// <param name="watchedFully">If set to <c>true</c> watched fully.</param>
	public void VideoWatchedCallBacks (bool watchedFully = true)
	{
		// Skipped videos grant nothing; a call with no argument counts as fully watched.
		if (!watchedFully) {
			return;
		}
		if (GameConfigs2018.currentRewardDetrails == GTARewardType.videoRewardCoins) {
			// Example: with videoRewardCoinsToAdd at 10 this branch credits 10, and the doubled
			// branch below credits 20.
			AddCoinsCallBack (GameConfigs2018.mee.videoRewardCoinsToAdd);
			if (WatchVideoPop.Instance) {
				Debug.Log ("---- watch video enable");
				WatchVideoPop.Instance.gameObject.SetActive (true);
			}
		} else if (GameConfigs2018.currentRewardDetrails == GTARewardType.videoRewardCoinsDouble) {
			AddCoinsCallBack (GameConfigs2018.mee.videoRewardCoinsToAdd * 2);
			if (WatchVideoPop.Instance) {
				// The doubled reward closes the watch-video popup, while the single reward
				// re-enables it.
				WatchVideoPop.Instance.CloseMe ();
			}
		} else if (GameConfigs2018.currentRewardDetrails == GTARewardType.unlockWeapon) {
		} else if (GameConfigs2018.currentRewardDetrails == GTARewardType.unlockmissions) {
			
		} else if (GameConfigs2018.currentRewardDetrails == GTARewardType.fullhealthresume) {
			Debug.Log ("Exists in resumegame...");
			if (GamePlayUI.mee) {
				// A video watched for a full-health resume continues the paused game, if gameplay
				// UI exists.
				GamePlayUI.mee.Resumegamenow ();
			}
		} else if (GameConfigs2018.currentRewardDetrails == GTARewardType.videorewarddiamonds) {
			// Diamond and life rewards use a fixed amount of 5, not a value from GameConfigs2018.
			Storemanager.AddDiamonds (5);
			Zenritro_Utils2018.jarToast ("Gems are added..", false, false);
			if (NavigateButtons.Obj) {
				NavigateButtons.Obj.CheckAvailableStoreItems ();
			}
		} else if (GameConfigs2018.currentRewardDetrails == GTARewardType.videorewardlives) {
			Storemanager.AddLives (5);
			Zenritro_Utils2018.jarToast ("Lives are added..", false, false);
			if (NavigateButtons.Obj) {
				NavigateButtons.Obj.CheckAvailableStoreItems ();
			}
		}


	}

	#endregion

	#region InAppCallbackFunction

	//inapp callback its called when purchase successfully done
	public void InappSuccessCallBacks (GooglePurchase purchase)
	{
		// The product's button is locked before the reward is granted.
		InappButtonLocker.lockMyButton (purchase.productId);
		// Set for ids 1 to 4 only; id 0 and the discount id leave ads enabled.
		bool _removeAds = false;
		// Ids are compared in order until one matches, so an unmatched id reads every index up to
		// 4 of inappIds_All.
		if (purchase.productId == GameConfigs2018.mee.inappIds_All [0]) {
			if (Diamondpage.Obj) {
				Diamondpage.Obj.AssignGems (1);
				if (GamePlayUI.mee) {
					GamePlayUI.mee.CloseDiamondShop ();
				}
			}
			if (NavigateButtons.Obj) {
				NavigateButtons.Obj.CheckAvailableStoreItems ();
			}
            

		} else if (purchase.productId == GameConfigs2018.mee.inappIds_All [1]) {
			if (Diamondpage.Obj) {
				Diamondpage.Obj.AssignGems (2);
				if (GamePlayUI.mee) {
					GamePlayUI.mee.CloseDiamondShop ();
				}
			}
			if (NavigateButtons.Obj) {
				NavigateButtons.Obj.CheckAvailableStoreItems ();
			}
			_removeAds = true;
        } else if (purchase.productId == GameConfigs2018.mee.inappIds_All[2])
        {
            // Overwrites the stored level-lock string with a fixed value.
            PlayerPrefs.SetString("BMXRACERLEVELLOCKS", "111111111111111");
          
        	_removeAds = true;
		} else if (purchase.productId == GameConfigs2018.mee.inappIds_All [3]) {
			SoundsPage.Unlockallsongs ();
			if (SoundsPage.mee) {
				SoundsPage.mee.CheckAllLevelStatus ();
				// Hides the unlock-all popup once the song list has been rechecked.
				SoundsPage.mee._unlockallpopup.gameObject.SetActive (false);
			}

			_removeAds = true;
		} else if (purchase.productId == GameConfigs2018.mee.inappIds_All [4]) {
			Debug.Log ("Unlock your product here");
			PlayerPrefs.SetString ("freeResumesPurchased", "true");
			_removeAds = true;
		} else if (purchase.productId == GameConfigs2018.discountID) {
			Debug.Log ("Unlock Pro.done............Discount Rewards hear");
            PlayerPrefs.SetString("BMXBIKEUNLOCKERSKEY", "11111");
            PlayerPrefs.SetString("BMXRACERLEVELLOCKS", "111111111111111");
		}
		// Purchases made from a promo never write the no-ads flag.
		if (_removeAds && !GameConfigs2018.fromPromo) {
			PlayerPrefs.SetString (GameConfigs2018.NoAdsDone, "true");
		}

		// Cleared after every purchase, so a promo mark applies to one purchase only.
		GameConfigs2018.fromPromo = false;
	}

	#endregion

	#region Rotation_Ads..........

	public void showRotationAds_Start ()
	{
		 

		    
	}

	public void showRotationAds_End ()
	{
		 
	}

	#endregion

	#region AddCoinsCallBack

	/// <summary>
	/// this added coins in playerpref storemanager.
	/// </summary>
	/// <param name="addedcoins">Addedcoins.</param>
	public void AddCoinsCallBack (int addedcoins)
	{

		// The toast appears only for positive amounts, but AddDiamonds below still runs for zero
		// or negative values.
		if (addedcoins > 0) {
			Zenritro_Utils2018.jarToast ("Diamonds added... " + addedcoins, false, false);
		}
	
		Storemanager.AddDiamonds (addedcoins);
		if (NavigateButtons.Obj) {
			NavigateButtons.Obj.CheckAvailableStoreItems ();
		}
	}

	#endregion

	#region Playfab Function

	public void
	onPlayfabLoggedIn (string playFabID)
	{
		Debug.Log ("playfabID=" + playFabID);
	}

	#endregion

}
