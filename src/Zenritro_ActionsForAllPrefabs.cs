/*
 * Serves as a shared button handler for many UI prefabs. Awake checks, in a fixed order, which
 * inspector reference is assigned, and only the more-games badge and the sign-in label branches do
 * any setup. The public methods are wired to buttons and forward to GameConfigs2018,
 * Zenritro_GPGManager, Zenritro_IABManager and popup singletons. Sign-in state is shown through
 * the label text, which is rechecked after 2 and 4 seconds and also decides what
 * GoogleSignInAndOut does.
 */
using UnityEngine;
using UnityEngine.UI;

public class Zenritro_ActionsForAllPrefabs : MonoBehaviour
{
	public static int totalMgCount=4;
	public GameObject mGamesLabel;
	public Text googleSignObj;
	public GameObject rateObj;
	public GameObject giftBox;
	public InputField promoCodeBox;
	public Text buyText;

	public GTARewardType thisVideoType;

	void Awake ()
	{
		// Only the first assigned reference in this order picks the setup branch.
		if (mGamesLabel != null) {
			setMgCount ();
		}
		else if (googleSignObj!=null) {
			if (Social.localUser.authenticated) {
				googleSignObj.text="Sign Out";
			} else {
				googleSignObj.text="Sign In";
			}
			// Authentication may finish after Awake, so the label is refreshed later.
			Invoke("checkagain",2f);
			Invoke("checkagain",4f);
		}
		else if (rateObj != null) {

		} else if (giftBox != null) {
		} else if (promoCodeBox != null) {
		} else if (thisVideoType!=GTARewardType.NoVideo) {		//watch video btn..
		} else if (buyText != null) {
		}
	}

	void checkagain()
	{
		if (googleSignObj!=null) {
			if (Social.localUser.authenticated) {
				googleSignObj.text="Sign Out";
			} else {
				googleSignObj.text="Sign In";
			}
		}
	}

	void dummyPromoClick()
	{
		GameConfigs2018.mee.onPromoCode (promoCodeBox.text);
	}
	public void ShowGame(int i)
	{
		// The index argument is not read, so every call opens the same configured link.
		GameConfigs2018.openURL (GameConfigs2018.popupAdClickLink);
	}

	public void RateGame()
	{
			FeedBackPopup.Instance.Open(GameConfigs2018.gameName,GameConfigs2018.rateMessage);
	}
	private void setMgCount()
	{
		mGamesLabel.SetActive (true);
		// The integer overload excludes its maximum, so the badge shows 1 to 4.
		mGamesLabel.GetComponentInChildren<Text> ().text = Random.Range(1,5)+"";
	}

	public void MoreGames()
	{
		if (string.IsNullOrEmpty(GameConfigs2018.moreGamePubId))
		{
			GameConfigs2018.mee.exitAdMee.ONorOff(true);
		}
		else
		{
			string moregameUrl="market://search?q=pub:{0}";
			string url=string.Format(moregameUrl,GameConfigs2018.moreGamePubId);
			GameConfigs2018.openURL(url);
		}
		mGamesLabel.SetActive(false);
	}



	public void GiftAction()
	{
		DiscountPopup.Instance.Open(GameConfigs2018.discountMessage);
	}
	// to watch video..
	public void WatchVideo()
	{
		if (GamePlayUI.mee != null) {
			// Set before any branch, so it holds even when no video plays.
			GamePlayUI.mee.Dontcountnow = true;
		}

		// When the Reporter is showing, the video is skipped and the game resumes at once.
		if (Reporter.mee != null && Reporter.mee.show) {
			Zenritro_Utils2018.jarToast ("testing Video Done", false, false);
			if (GamePlayUI.mee != null) {
				GamePlayUI.mee.Resumegamenow ();
			}
			return;
		}
		else
		if (thisVideoType !=GTARewardType.NoVideo) {
			if (GameConfigs2018.mee) {
				GameConfigs2018.mee.showAnyRewardedVideo(thisVideoType);
			}
			else
			{
				// Without a config singleton, the game resumes without a video.
				GamePlayUI.mee.Resumegamenow ();
			}
		} else {	//nothingSelected
			Zenritro_Utils2018.jarToast ("Not selected Video Type", false, false);

		}
	}

	public void GoogleSignInAndOut()
	{
		// The branch follows the label text, not the live auth state, and sign-in only updates the
		// label on success.
		if (googleSignObj.text == "Sign Out") {
			Zenritro_GPGManager.signOut ();
			googleSignObj.text="Sign In";
		} else {
			Social.localUser.Authenticate ((bool success) => {
				Debug.Log("Google Play Successd="+success);
				if (success) {
					googleSignObj.text="Sign Out";
				}
			});
		}

		// Disables the button for one second to absorb repeated taps. The re-enable checks that
		// the label still exists.
		googleSignObj.GetComponentInParent<Button> ().enabled = false;
		Invoke ("setEnablewithdelay", 1);
	}
	private void setEnablewithdelay()
	{
		if (googleSignObj != null) {
			googleSignObj.GetComponentInParent<Button> ().enabled = true;
		}
	}

	public void showAch()
	{
		Zenritro_GPGManager.showAchievements ();
	}
	public void showLB()
	{
		Zenritro_GPGManager.showLeaderBoard ();
	}

	public void ShareNow()
	{
		GameConfigs2018.mee.shareFB (string.Empty);
	}

	public void OpenPromoCode()
	{
			Zenritro_Utils2018.usePromoCode ("Please Enter Promo Code..!");
	}

	public void BUY()
	{
		// Each tap buys the next product index, and after 2 seconds buytext shows the counter.
		Zenritro_IABManager.mee.BUY (tempID);
		tempID++;
		Invoke ("buytext", 2f);
	}
	public void BUYDISC()
	{
		// Always buys the last entry in the in-app id list.
		Zenritro_IABManager.mee.BUY (GameConfigs2018.mee.inappIds_All.Length-1);
	}
	int tempID=0;
	void buytext()
	{
		if (buyText != null) {
			buyText.text = tempID + "";
		}
	}
}
