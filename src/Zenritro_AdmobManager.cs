/*
 * Wraps a Google Mobile Ads rewarded video and an interstitial behind static methods that go
 * through the mee instance set in Awake. The reward video uses the SDK's shared instance, with its
 * handlers attached once in initAdmob. A reward is forwarded to GameConfigs2018, and a closed
 * video reloads itself with Admob_Reward_Video_ID. Both static id strings start empty and must be
 * set before the load methods run. Most static methods return false and show a toast when no
 * instance exists.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;


public class Zenritro_AdmobManager : MonoBehaviour {


	private RewardBasedVideoAd rewardBasedVideo;
	private InterstitialAd interstitial;

	public static Zenritro_AdmobManager mee;
	public static string Admob_Reward_Video_ID=string.Empty;
	public static string adMobID=string.Empty;

	void Awake ()
	{
		// mee is assigned first, so initAdmob's null guard passes when called from here.
		mee = this;
		initAdmob ();
	}

	private void initAdmob()
	{
		if (mee == null) {
			Zenritro_Utils2018.jarToast ("Admob Not Implemented.!", false, false);
			return;
		}

		// Get singleton reward based video ad reference.
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Called when an ad request has successfully loaded.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
	}
		
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// The reward goes to the config singleton, which handles granting it.
		GameConfigs2018.mee.onVideoRewarded (true);
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
		if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
		}
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
		// The failure message is shown as a toast as well as being logged.
		Zenritro_Utils2018.jarToast ("G Video Err=" + args.Message, true, false);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
		// Requests the next video right away, so a later show can find one loaded.
		rewardBasedVideo.LoadAd (new AdRequest.Builder ().Build (), Admob_Reward_Video_ID);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}

	public static void loadGoogleVideoForFirstTime()
	{
		if (mee == null) {
			Zenritro_Utils2018.jarToast ("Admob Not Implemented.!", false, false);
			return;
		}
		mee.rewardBasedVideo.LoadAd (new GoogleMobileAds.Api.AdRequest.Builder ().Build (),Admob_Reward_Video_ID);
	}

	/// <summary>
	/// Returns true only when a loaded video was shown; false lets the caller try another source.
	/// </summary>
	public static bool ShowGoogleRewardedAd ()
	{
		if (mee == null) {
			Zenritro_Utils2018.jarToast ("Admob Not Implemented.!", false, false);
			return false;
		}

		if (mee.rewardBasedVideo != null && mee.rewardBasedVideo.IsLoaded()) 
		{
			mee.rewardBasedVideo.Show();
			Zenritro_Utils2018.jarToast ("Reward Video From Google",true,false);
			return true;
		}
		return false;
	}

	public static void LoadFullScreenAd()
	{
		if (mee.interstitial != null) {
			// The previous native interstitial is released before a new one is created.
			mee.interstitial.Destroy ();
		}
		mee.interstitial = new InterstitialAd (adMobID);
		mee.interstitial.LoadAd(new AdRequest.Builder().Build());
		Zenritro_Utils2018.jarToast ("admob requested.",true,false);
	}

	public static bool ShowAdmobIfYouCan()
	{
		if (mee == null) {
			Zenritro_Utils2018.jarToast ("Admob Not Implemented.!", false, false);
			return false;
		}

		if (mee.interstitial != null && mee.interstitial.IsLoaded ()) {
			mee.interstitial.Show ();
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Returns false when there is no manager or no interstitial has been requested yet.
	/// </summary>
	public static bool isAdmobFullScreenLoaded()
	{
		if (mee == null) {
			Zenritro_Utils2018.jarToast ("Admob Not Implemented.!", false, false);
			return false;
		}
		if (mee.interstitial == null) {
			return false;
		} else {
			return mee.interstitial.IsLoaded ();
		}
	}
}
