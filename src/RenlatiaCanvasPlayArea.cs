/*
 * Runs a tile-rhythm level by scrolling the tile container in step with the audio source's
 * playback time. It handles touches, rewinds after a wrong touch, and steps the pitch through the
 * loops at the end of the song; in editor mode it also handles keyboard shortcuts and highlights
 * the tile whose time string matches the playhead. Awake and Start reset the shared static state
 * and build the tiles: editor mode creates one tile per stored time, while game mode fills a
 * recycled pool that checkAndReuseTiles refills every half second. LateUpdate is the main state
 * machine keyed on isShocked, and Update applies pitch requests made through resumeContinuePlay
 * and routes touch raycasts to tiles.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//this script will be attached-run when game is played
public class RenlatiaCanvasPlayArea : RenlatiaTileCreateArea {
	/// <summary>
	/// -1 before Awake, 0 while playing normally, 1 when a wrong touch waits for the next
	/// LateUpdate, and 2 after that handling or after level completion, which stops the normal
	/// scroll branch; PlaySongNow only seeks without playing while this is not 0.
	/// </summary>
	public static int isShocked = -1;
	/// <summary>
	/// 0 -None, 1 = merging and playing , 2= everything off and selected objects
	/// </summary>
	public static int mergeMode = 0;
	/// <summary>
	/// splitmode - make different levels at 1.15 and 1.35
	/// </summary>
	public static bool splitMode = false;
	/// <summary>
	/// deletemode -to delete Bar obj
	/// </summary>
	public static bool deleteMode = false;
	/// <summary>
	/// level pitch, dont mingle with it
	/// </summary>
	public static float[] loops = new float[] {0.95f,1.15f,1.35f};

	/// <summary>
	/// Set in Awake; the static helpers such as resumeContinuePlay and getTileFromPoolAndPlaceAt
	/// dereference it, so they need Awake to have run first.
	/// </summary>
	public static RenlatiaCanvasPlayArea mee;
	public Slider pitchChanger;
	/// <summary>
	/// to get Which is the last time a play button was pressed - to start from there itself not from zero time
	/// </summary>
	public static float prevPlayheadToStart = 0;
	public static UIBarBluePrint previousHighlited;
	int Islevelcomplete = 0;
	/// <summary>
	/// Seconds before songLenghtRounded at which the loop or completion check fires: 1 by default,
	/// and Awake sets it to 8 when sound loops are used.
	/// </summary>
	int silenceBeforeEnd = 1;
	/// <summary>
	/// Index into loops for the current pitch, recomputed from the pitch with Array.IndexOf when
	/// the end check fires.
	/// </summary>
	int currentLoopIndx = 0;
	/// <summary>
	/// True during the 0.2 s replay after a wrong touch, so LateUpdate keeps scrolling even though
	/// isShocked is already 2.
	/// </summary>
	bool preMoveTile = false;
	/// <summary>
	/// Each frame Lerp closes this fraction of the gap to the target, so with 0.1 the container
	/// moves 10% of the remaining distance per frame and trails the playhead smoothly.
	/// </summary>
	float lerptime = 0.1f;
	/// <summary>
	/// EndingThisAndNextLooping is set when a loop finishes and the next pitch starts; when the
	/// playhead then reaches songLenghtRounded with sound loops on, LateUpdate rewinds to 0, pauses
	/// and clears it.
	/// </summary>
	[HideInInspector]
	public bool EndingThisAndNextLooping = false;
// to set pitch from sub thread - cant change pitch in sub thread
	static float setThisFloatToPitchOnMainThread = 0f;
	public Color defaultTileColor ;
	public Color FadeTileColor;
	public Color shockTileColor;
	public Color defaultHighLighterColor ;
	public Sprite lineTileForLongerTiles;
	public Image highliterImg;
	[HideInInspector]
	public Text currentTime;
	static int currentTilesClickedCount = 0;
	/// <summary>
	/// The setter refreshes the in-game counter text and calls showCool on every assignment,
	/// including the reset in Awake, so GamePlayUI.mee must exist by then.
	/// </summary>
	public static int CurrentTilesClickedCount{
		get {return currentTilesClickedCount;}
		set {currentTilesClickedCount = value; GamePlayUI.mee.inGameCounter.text = ""+currentTilesClickedCount; GamePlayUI.mee.showCool();}
	}
	/// <summary>
	/// Holds the slider value saved when Space sets pitch to 0, so that Space or releasing X can
	/// restore it.
	/// </summary>
	float previousPitch = 1;
    public Button saveButton;
    public Image startTileForGamePlay;
    public Camera myUICam;
	/// <summary>
	/// Created once in Awake and reused for each touch raycast in Update, with only its position
	/// changed.
	/// </summary>
	private  PointerEventData pdata; //pointer event data need an EventSystem object
	public static UIBarBluePrint nextCurrentTile;
    /// <summary>
    /// Static fields keep their values across scene loads, so Awake resets the playhead, shock
    /// state and counter for a fresh level.
    /// </summary>
    void Awake()
	{
		mee = this;
		SoundsPage.mee.ClosePage(1000, 1f);
		prevPlayheadToStart = 0;
		isShocked = 0;
		CurrentTilesClickedCount = 0;
		ZenritroGameAudioSource.mee.mySource.time = 0;
		// With sound loops the level starts at loops[0] (0.95) and the end check fires 8 s before
		// the end.
		if (ZenritroGameAudioSource.mee.useSoundLoops) {
			silenceBeforeEnd = 8;
			ZenritroGameAudioSource.mee.mySource.pitch = loops [0];
		}
		Application.targetFrameRate = 60;
		Debug.Log ("GameConfigs2018.isTester="+GameConfigs2018.isTester);
		if (!GameConfigs2018.isTester) {
			redLineForHitLIne.gameObject.SetActive (false);
		}
		Zenritro_Utils2018.checkInternetReachble ();
		pdata = new PointerEventData(EventSystem.current);
		// Requests song data up to one past the unlocked count, for example up to 4 when 3 levels
		// are unlocked.
		SoundsPage.DownLoadSongsDataTillHere (PlayerPrefs.GetInt (MenuPage.Totallevelsunlocked) + 1);
	}
	// Use this for initialization
	void Start () {
		if (GameConfigs2018.isTester) {
			// Blue color test
			CreatePoolDots(5);
		}

		// The song end used by LateUpdate is the clip length minus 0.2 s; a 120.0 s clip gives
		// 119.8.
		balutmspectrum.songLenghtRounded = SoundsPage.currentPlayingSongUI.myClip.length - 0.2f;
		Debug.Log("songLenghtRounded Editor="+balutmspectrum.songLenghtRounded);
		// Editor mode starts at pitch 1 with the pitch and focus sliders visible; getPoolReady
		// doubles the pool size in this mode.
		if (ZenritroGameAudioSource.ISEditorMode) {
			// enable things for face editor mode
			pitchChanger.value = 1;
			ZenritroGameAudioSource.mee.mySource.pitch = 1;
			if (GameObject.Find ("currentTimeTxt") != null) {
				currentTime = GameObject.Find ("currentTimeTxt").GetComponent<Text> ();
			}
			pitchChanger.gameObject.SetActive (true);
			if (balutmspectrum.mee != null) {
				balutmspectrum.mee.focusSlider.gameObject.SetActive (true);
			}
			//changing for pool
			getPoolReady ();
		} else {//changing for pool
			getPoolReady ();
			//end of adding for pool

			//disable for game mode
			if (balutmspectrum.mee != null) {
				balutmspectrum.mee.focusSlider.gameObject.SetActive (false);
			}
		}
		if (saveButton != null) {
			saveButton.gameObject.SetActive (false);
		}
		// base.Start runs after the pool is created and before the tiles are laid out.
		base.Start();
		startLevelFrom_currentPlayingSongUI ();

		if (GameConfigs2018.mee) {
			GameConfigs2018.mee.showRotationAds(0,AdsPageType.ingame,false);
		}

		Zenritro_FbManager.LogStartedLevel (MenuPage.LevelselectedbyUser, "ingame");
	}
	/// <summary>
	/// The slider value becomes the pitch directly, so a value of 0 stops the playhead from
	/// advancing.
	/// </summary>
	public void onPichChanged(){
		ZenritroGameAudioSource.mee.mySource.pitch = pitchChanger.value;
	}
	/// <summary>
	/// Resumes the continue UI - after test ads appear
	/// </summary>
	public static void resumeContinuePlay(){
		// Only stores the request; Update then applies loops[currentLoopIndx], cancels any pending
		// pause and resumes from prevPlayheadToStart.
		setThisFloatToPitchOnMainThread = loops [mee.currentLoopIndx];
	}
	/// <summary>
	/// Invoked 0.2 s after a wrong-touch replay; it ends the extra scrolling and stores the
	/// playhead through PauseSongNow.
	/// </summary>
	void delaypausesong(){
		preMoveTile = false;
		PauseSongNow ();
	}
	// Update is called once per frame
	void LateUpdate () {
		// The game-mode branch always returns at its end, so the code below runs only in editor
		// mode.
		if (!ZenritroGameAudioSource.ISEditorMode) {
			if (isShocked == 1) {//when user touches in a wrong place
				isShocked = 2;
				Debug.Log ("isShocked...!");
				GamePlayUI.mee.showPreFail ();
                // Rewinds one second scaled by pitch, so time 10.0 at pitch 1.15 becomes 8.85; at
                // or below the threshold it clamps to 0.
                if (ZenritroGameAudioSource.mee.mySource.time > 1f*ZenritroGameAudioSource.mee.mySource.pitch) {
                    ZenritroGameAudioSource.mee.mySource.time -= 1f*ZenritroGameAudioSource.mee.mySource.pitch;
                } else {
                    ZenritroGameAudioSource.mee.mySource.time = 0f;
                }
                 
				prevPlayheadToStart = ZenritroGameAudioSource.mee.mySource.time;
				// Each second of audio scrolls 1111 units; at 2 s with initialContainerPosition 0
				// the target y is -2222.
				forTileMovement.y = (ZenritroGameAudioSource.mee.mySource.time * -1111) + initialContainerPosition;
			    myrect.localPosition = Vector3.Lerp(myrect.localPosition,forTileMovement,lerptime); 
                // Plays the rewound section for 0.2 s, then delaypausesong pauses and stores the
                // position for PlaySongNow.
                ZenritroGameAudioSource.mee.mySource.Play ();
				Invoke ("delaypausesong", 0.2f);
				preMoveTile = true;
				ZenritroGameAudioSource.playShockSound ();
			} else if (isShocked == 0) {
			//Let normal spectrum happen
				if (ZenritroGameAudioSource.testing) {
					// In the testing build, a playhead between 5 and 7 s jumps to 80% of the song,
					// then the nearest earlier tile is located and the pool is refilled.
					if (ZenritroGameAudioSource.mee.mySource.time > 5f && ZenritroGameAudioSource.mee.mySource.time < 7f) {
						// show only bars from par 6
						Zenritro_Utils2018.jarToast ("Piano:testing jump..!", false,false);
						ZenritroGameAudioSource.mee.mySource.time = balutmspectrum.songLenghtRounded*0.8f;
						getMyTileForTesting ();
						checkAndReuseTiles ();
					}
				}	
				forTileMovement.y = (ZenritroGameAudioSource.mee.mySource.time * -1111) + initialContainerPosition;
				myrect.localPosition = Vector3.Lerp(myrect.localPosition,forTileMovement,lerptime); 
				// When a finished loop reaches the end, this stops, rewinds and pauses, parks the
				// container 150 units above its start, and returns so the completion check is
				// skipped this frame.
				if (ZenritroGameAudioSource.mee.mySource.time >= balutmspectrum.songLenghtRounded) {
					Debug.Log ("Song End Came..");
					if (ZenritroGameAudioSource.mee.useSoundLoops) {
						if (EndingThisAndNextLooping == true) {
							ZenritroGameAudioSource.mee.mySource.Stop ();
							ZenritroGameAudioSource.mee.mySource.time = 0;
							ZenritroGameAudioSource.mee.mySource.Pause ();
							EndingThisAndNextLooping = false;
							myrect.localPosition = new Vector3 (0, initialContainerPosition+150, 0);
							Debug.Log ("new restart song from 0");
							return;
						}
					}
				}
			}
			if (Islevelcomplete == 0) {
				// Fires within silenceBeforeEnd of the end; with songLenghtRounded 119.8 and sound
				// loops, that is from 111.8 s.
				if ((balutmspectrum.songLenghtRounded - silenceBeforeEnd <= ZenritroGameAudioSource.mee.mySource.time)) {
					// Once the pitch has been bumped the flag is true, so the following frames of
					// the same loop do not fire this again.
					if (EndingThisAndNextLooping == false) {
						// IndexOf compares floats exactly, so the pitch must have come from loops;
						// otherwise the result is -1 and the else branch moves to index 0.
						currentLoopIndx = Array.IndexOf (RenlatiaCanvasPlayArea.loops, ZenritroGameAudioSource.mee.mySource.pitch);
						Debug.Log ("currentLoopIndx=" + currentLoopIndx);
						// Finishing the third loop (1.35) with sound loops completes the level,
						// halts scrolling through isShocked 2 and resets the pitch to 0.95.
						if (ZenritroGameAudioSource.mee.useSoundLoops && currentLoopIndx == 2) {
							Islevelcomplete = 1;
							isShocked = 2;

							GamePlayUI.mee.Showlevelcomplete ();
							GamePlayUI.mee.ShowClassetandStarsnow (currentLoopIndx);
							// when last level 
							currentLoopIndx = 0;
							ZenritroGameAudioSource.mee.mySource.pitch = loops [currentLoopIndx];
							ZenritroGameAudioSource.playClaps ();
						} else {
							// Otherwise this shows the stars for the finished loop, raises the
							// pitch 0.95→1.15→1.35 and rebuilds the pool from the first tile.
							EndingThisAndNextLooping = true;
							GamePlayUI.mee.ShowClassetandStarsnow (currentLoopIndx);
							currentLoopIndx++;
							Debug.Log ("going to loop pitch=" + loops [currentLoopIndx] + " currentLoopIndx=" + currentLoopIndx);
							ZenritroGameAudioSource.mee.mySource.pitch = loops [currentLoopIndx];
							isShocked = 0;
							Islevelcomplete = 0;
							ZenritroGameAudioSource.playClaps ();
					
							// restart all tiles 
							cleanPoolForNextLoop ();
							Debug.Log ("reset createNextPoolUITile");
							// cleanPoolForNextLoop has deactivated every tile, so
							// getTileFromPoolAndPlaceAt hands back inactive pooled tiles here.
							for (int i = 0; i < poolMaxCount; i++) {
								createNextPoolUITile(getTileFromPoolAndPlaceAt());
							}
						}
					}
				}
			}
			//repeat the upper movement tracks - if not it resets automatically [to initial poisition]
			if (preMoveTile == true) {
				// Keeps following the playhead during the shock replay, when neither branch above
				// scrolls.
				forTileMovement.y = (ZenritroGameAudioSource.mee.mySource.time * -1111) + initialContainerPosition;
				myrect.localPosition = Vector3.Lerp(myrect.localPosition,forTileMovement,lerptime); 
			}
			return;
		}
		#region Note for EditorEditor
		if (ZenritroGameAudioSource.ISEditorMode) {
			forTileMovement.y = (ZenritroGameAudioSource.mee.mySource.time * -1111) + initialContainerPosition;
			myrect.localPosition = Vector3.Lerp(myrect.localPosition,forTileMovement,lerptime); 
			//make it active if its Current playing tile
			if (ZenritroGameAudioSource.ISEditorMode) {
				if (ZenritroGameAudioSource.mee.mySource.isPlaying) {
					if (SoundsPage.currentPlayingSongUI.myData.allTimes.Count > 0) {
						// Tile names are time strings in "0.00" format; since frame times rarely
						// land on an exact hundredth, the exact value, +0.01 and -0.01 are tried
						// in turn, so time 3.456 tries "3.46", "3.47" and "3.45".
						if( SoundsPage.currentPlayingSongUI.myData.allTimes.Contains(MyAudioTime)){
							GameObject go = GameObject.Find (MyAudioTime);
							if (go != null) {
								go.GetComponent<UIBarBluePrint> ().doHighLightNow ();
								currentPlayingTileIndex = go.GetComponent<UIBarBluePrint> ().thisIndex;
								if (previousHighlited != null) {
									highliterImg.DOFade (0, 0.5f);
								}
								previousHighlited = go.GetComponent<UIBarBluePrint> ();
							}
						} else if(SoundsPage.currentPlayingSongUI.myData.allTimes.Contains(MyAudioTimePlusOne)){
							GameObject go = GameObject.Find (MyAudioTimePlusOne);
							if (go != null) {
								go.GetComponent<UIBarBluePrint> ().doHighLightNow ();
								currentPlayingTileIndex = go.GetComponent<UIBarBluePrint> ().thisIndex;
								if (previousHighlited != null) {
									highliterImg.DOFade (0, 0.5f);
								}
								previousHighlited = go.GetComponent<UIBarBluePrint> ();
							}
						} else if(SoundsPage.currentPlayingSongUI.myData.allTimes.Contains(MyAudioTimeMinusOne)){
							GameObject go = GameObject.Find (MyAudioTimeMinusOne);
							if (go != null) {
								go.GetComponent<UIBarBluePrint> ().doHighLightNow ();
								currentPlayingTileIndex = go.GetComponent<UIBarBluePrint> ().thisIndex;
								if (previousHighlited != null) {
									highliterImg.DOFade (0, 0.5f);
								}
								previousHighlited = go.GetComponent<UIBarBluePrint> ();
							}
						}
					} 
				}
			}
		}
		#endregion
		#region Note here

		if (!ZenritroGameAudioSource.ISEditorMode) {
			return;
		}
		// Without JSON data the sliders are disabled and no shortcuts are read.
		if (SoundsPage.currentPlayingSongUI.isJsonAvailble == false) {
			pitchChanger.enabled = false;
			balutmspectrum.mee.focusSlider.enabled = false;
			return;
		}

		// Holding LeftShift sets merge mode; pressing Z merges the selection and releasing Z
		// clears it; LeftControl holds split mode; X holds delete mode, and releasing X restores
		// the saved slider pitch.
		if (Input.GetKeyDown (KeyCode.LeftShift)) {
			mergeMode = 1;
		}
		if (Input.GetKeyUp (KeyCode.LeftShift)) {
			mergeMode = 0;
		}
		if (Input.GetKeyDown (KeyCode.Z)) {
			mergeMode = 2;
			MergeFromSelected ();
		}
		if (Input.GetKeyUp (KeyCode.Z)) {
			mergeMode = 0;
			RenlatiaTileCreateArea.selectedToMerge = new List<UIBarBluePrint>();
		}

		if (Input.GetKeyDown (KeyCode.LeftControl)) {
			splitMode = true;
			Debug.Log ("split splitMode One..");
		}
		if (Input.GetKeyUp (KeyCode.LeftControl)) {
			splitMode = false;
			Debug.Log ("split off..");
		}
		if (Input.GetKeyDown (KeyCode.X)) {
			deleteMode = true;
		}
		if (Input.GetKeyUp (KeyCode.X)) {
			deleteMode = false;
			pitchChanger.value = previousPitch;
		}
		// Space toggles: it saves the slider value and sets it to 0, or restores it and starts the
		// source if it is stopped.
		if (Input.GetKeyDown (KeyCode.Space)) {
			if (pitchChanger.value > 0) {
				previousPitch = pitchChanger.value;
				pitchChanger.value = 0;
			} else {
				pitchChanger.value = previousPitch;
				if (ZenritroGameAudioSource.mee.mySource.isPlaying == false) {
					ZenritroGameAudioSource.mee.mySource.Play ();
				}
			}
		}
		// While an arrow is held the playhead moves 0.01 s per frame, Up never below 1 s and Down
		// never past 1 s before the end.
		if (Input.GetKey (KeyCode.UpArrow)) {
			if(ZenritroGameAudioSource.mee.mySource.time>1){
				ZenritroGameAudioSource.mee.mySource.time-=0.01f;
			}
		}
		if (Input.GetKey (KeyCode.DownArrow)) {
			if(ZenritroGameAudioSource.mee.mySource.time<balutmspectrum.songLenghtRounded-1){
				ZenritroGameAudioSource.mee.mySource.time+=0.01f;
			}
		}
		#endregion
	}

	/// <summary>
	/// Uses the same two-decimal format as the strings in allTimes, so it can be looked up by name.
	/// </summary>
	public string MyAudioTime{
		get{
			return ZenritroGameAudioSource.mee.mySource.time.ToString("0.00");
		}
	}
	//band aid solns
	public string MyAudioTimeMinusOne{
		get{
			float fl = ZenritroGameAudioSource.mee.mySource.time - 0.01f;
			return fl.ToString ("0.00");
		}
	}
	/// <summary>
	/// This and MyAudioTimeMinusOne give the neighbouring hundredths that LateUpdate tries when the
	/// exact time is missing.
	/// </summary>
	public string MyAudioTimePlusOne{
		get{
			float fl = 0.01f + ZenritroGameAudioSource.mee.mySource.time;
			return fl.ToString ("0.00");
		}
	}
	/// <summary>
	/// Walks back from the playhead in 0.01 s steps for up to 400 steps (4 s); the first time
	/// string found in allTimes sets both indices, and if none is found they stay unchanged.
	/// </summary>
	public void getMyTileForTesting(){
		float jumptopart = ZenritroGameAudioSource.mee.mySource.time;
		for (int i = 0; i < 400; i++) {
			string newTime = jumptopart.ToString("0.00");
			jumptopart -= 0.01f;
			int searchIndex = SoundsPage.currentPlayingSongUI.myData.allTimes.IndexOf (newTime);
			if (searchIndex >= 0) {
				currentPlayingTileIndex =  searchIndex ;
				tillHerePoolPlaced = currentPlayingTileIndex;
				Debug.Log ("found testing jump tile="+newTime+" indexx="+searchIndex);
				break;
			}
		}
	}
	/// <summary>
	/// Seeks to the stored playhead and plays only when isShocked is 0.
	/// </summary>
	public void PlaySongNow(){
		ZenritroGameAudioSource.mee.mySource.time = prevPlayheadToStart;
		if (isShocked != 0) {
			ZenritroGameAudioSource.mee.mySource.Pause ();
		} else {
			ZenritroGameAudioSource.mee.mySource.Play ();
		}
	}
	/// <summary>
	/// Clears the shock state and plays from the current time, not from prevPlayheadToStart.
	/// </summary>
	public static void resumeFromClickOly(){
		isShocked = 0;
		ZenritroGameAudioSource.mee.mySource.Play ();
	}
	/// <summary>
	/// PauseSongNow keeps the position for PlaySongNow, while stopSongNow resets it to 0.
	/// </summary>
	public void PauseSongNow(){
		prevPlayheadToStart = ZenritroGameAudioSource.mee.mySource.time;
		ZenritroGameAudioSource.mee.mySource.Pause ();
	}
	public void stopSongNow(){
		prevPlayheadToStart = 0;
		ZenritroGameAudioSource.mee.mySource.Stop ();
	}
	public void createTileForEditing(string timeString){
		// float.Parse uses the current culture, so timeString must use that culture's decimal
		// separator.
		float tileTime = float.Parse (timeString);
		createUITileForEditing (tileTime);
	}
	/// <summary>
	/// Editor mode creates a tile for every stored time, while game mode places only poolMaxCount
	/// recycled tiles; with JSON the song waits paused for the start tile, and without it the song
	/// plays at once.
	/// </summary>
	public void startLevelFrom_currentPlayingSongUI(){
		int tilesCount = SoundsPage.currentPlayingSongUI.myData.allTimes.Count;
		Debug.Log ("All Song Tiles count=" + tilesCount + " songid" + SoundsPage.currentPlayingSongUI.myData.songID + " maxpool=" + poolMaxCount);
		if (ZenritroGameAudioSource.ISEditorMode) {
			for (int i = 0; i < tilesCount; i++) {
				createUITile (float.Parse (SoundsPage.currentPlayingSongUI.myData.allTimes [i]), SoundsPage.currentPlayingSongUI.myData.allTimes [i]);
			}
		} else {
			Debug.Log ("startLevelFrom_currentPlayingSongUI createNextPoolUITile");
			for (int i = 0; i < poolMaxCount; i++) {
				createNextPoolUITile (getTileFromPoolAndPlaceAt ());
			}
		}
		startTileForGamePlay.gameObject.SetActive (true);
		if (SoundsPage.currentPlayingSongUI.isJsonAvailble) {
			mee.PauseSongNow ();
		} else {
			PlaySongNow ();
		}
		PlayerPrefs.SetString ("lastsong", SoundsPage.currentPlayingSongUI.myData.songID);
		Debug.Log ("createdMyChilds = " + tileContainer.transform.childCount);
	}
	public void onSaveButtonClick(){
		RenlatiaEditorAndSaver.mee.saveToJson ();
	}
	public void testingsaveToPlayerPref(){
		Debug.Log ("saved..!");
	}
    /// <summary>
    /// Restarts from 0 and clears the completion and shock state; in game mode the volume stays 0
    /// until makeVolume1 runs; the start tile fades to 0.2 over 0.2 s and then back to 1 over 5 s.
    /// </summary>
    public void startGameOnClick() { 
	        Islevelcomplete = 0;
      ZenritroGameAudioSource.mee.mySource.time = 0;
	        isShocked = 0;
	        ZenritroGameAudioSource.mee.mySource.Play ();
		startTileForGamePlay.DOFade (0.2f, 0.2f).onComplete = delegate() {
			startTileForGamePlay.DOFade (1f, 5f);
		};
		if (!ZenritroGameAudioSource.ISEditorMode) {
			ZenritroGameAudioSource.mee.mySource.volume = 0f;
			Debug.Log ("setting Volume=0");
		}
    }
	/// <summary>
	/// Raises the volume only from exactly 0, leaving any other level untouched.
	/// </summary>
	public static void makeVolume1(){
		if (ZenritroGameAudioSource.mee.mySource.volume == 0) {
			ZenritroGameAudioSource.mee.mySource.volume = 1;
		}
	}

	void Update(){
		// Cancelling delaypausesong stops a pending shock pause from overwriting the resumed
		// playback.
		if (setThisFloatToPitchOnMainThread != 0) {
			if (mee != null) {
				mee.CancelInvoke ("delaypausesong");
				mee.preMoveTile = false;
			}
			ZenritroGameAudioSource.mee.mySource.pitch =	setThisFloatToPitchOnMainThread;
			mee.PlaySongNow();
			if (GameConfigs2018.mee) {
				GameConfigs2018.mee.showRotationAds(0,AdsPageType.ingame,false);
			}
			setThisFloatToPitchOnMainThread = 0;

		}

		// Only touches that begin this frame count, and the first raycast result decides the
		// action: a tile is clicked, a dummy counts as a miss outside editor mode, and BGG clicks
		// nextCurrentTile.
		for (int i = 0; i < Input.touchCount; ++i)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				//Set the position in the pointer event
				pdata.position = Input.GetTouch(i).position;

				List<RaycastResult> results = new List<RaycastResult>(); //the list to collect the raycast results
				EventSystem.current.RaycastAll(pdata, results); //the raycast. The current event system is used to access the list of raycasters.
				if (results.Count > 0) {
					//any button hit will have raycast result
					if (results [0].gameObject.GetComponent<UIBarBluePrint> () == true) {
						// the right tile is clicked
						results [0].gameObject.GetComponent<UIBarBluePrint> ().onClickThis ();
					} else if (results [0].gameObject.GetComponent<dummyBluePrint> () == true && !ZenritroGameAudioSource.ISEditorMode) {
						// if this is not editin mode, then it is a game -- a wrong tile is clicked
						results [0].gameObject.GetComponent<dummyBluePrint> ().onDummyClick ();
					} else if(results[0].gameObject.name=="BGG"){
						// last black tile
						if (nextCurrentTile != null) {
							nextCurrentTile.onClickThis ();
						}
					}
					if (GameConfigs2018.isTester) {
						clickdots.PlaceDot (Input.GetTouch(i).position);
					}
				}
			}
		}
		// Tester builds pin the red hit line at initialContainerPosition and show the playhead
		// time.
		if (GameConfigs2018.isTester) {
			forRedlineVector.y = initialContainerPosition;
			redLineForHitLIne.localPosition = forRedlineVector;
			redLineText.text = ZenritroGameAudioSource.mee.mySource.time.ToString("0.00");
		}
	}
	/// <summary>
	///Moving the tiles to next song time
	/// </summary>
	/// <param name="speed">Speed.</param>
	internal void moveTileContainerInstant(float speed)
    {
		// Snaps the container without Lerp; a speed of 1111 matches the rate LateUpdate uses.
		myrect.localPosition = new Vector3(0, ZenritroGameAudioSource.mee.mySource.time * -speed + initialContainerPosition,0);
	}
	//just adding pool-phoenix code here - no need to change editor method for it
    [Header("Pool Tiles")]
	public int poolMaxCount;
	/// <summary>
	/// Static so that the static helpers can reach it; getPoolReady replaces it with a new list.
	/// </summary>
	private static List<UIBarBluePrint> allTilePools = new List<UIBarBluePrint>();
	public GameObject dotRef;
	/// <summary>
	/// Editor mode doubles poolMaxCount (20 becomes 40); the inactive instances are then refilled
	/// every 0.5 s, and CancelInvoke first keeps the repeating call from being scheduled twice.
	/// </summary>
	void getPoolReady(){
		if (ZenritroGameAudioSource.ISEditorMode) {
			poolMaxCount = poolMaxCount*2;
		}
		allTilePools = new List<UIBarBluePrint> ();
		tillHerePoolPlaced = -1;
		currentPlayingTileIndex = 0;
		for (int i = 0; i < poolMaxCount; i++) {
			GameObject go = Instantiate (UiTilesBluePrint,mee.tileContainer.transform);
			go.SetActive (false);
			UIBarBluePrint uib = go.GetComponent<UIBarBluePrint> ();
			allTilePools.Add (uib);
		}
		CancelInvoke("checkAndReuseTiles");
		InvokeRepeating("checkAndReuseTiles",0.5f,0.5f);
		NeedTiles = true;
		Debug.Log ("getPoolReady");
	}
	void cleanPoolForNextLoop(){
		tillHerePoolPlaced = -1;
		currentPlayingTileIndex = 0;
		for (int i = 0; i < allTilePools.Count; i++) {
			allTilePools [i].gameObject.SetActive (false);
		}
		CancelInvoke("checkAndReuseTiles");
		InvokeRepeating("checkAndReuseTiles",0.5f,0.5f);
		NeedTiles = true;
	}
	/// <summary>
	/// Returns the first inactive tile after resetting it; if none is inactive, a new active
	/// instance is added, so the pool can grow past poolMaxCount.
	/// </summary>
	public static UIBarBluePrint getTileFromPoolAndPlaceAt(){
		for (int i = allTilePools.Count, q = 0; q < i; q++) {
			if (allTilePools [q].gameObject.activeSelf == false) {
				allTilePools [q].ResetTileNow ();
				return allTilePools[q];
			}
		}
		//getting extra
		GameObject go = Instantiate (mee.UiTilesBluePrint,mee.tileContainer.transform);
		go.SetActive (true);
		UIBarBluePrint uib = go.GetComponent<UIBarBluePrint> ();
		allTilePools.Add (uib);
		return uib;
	}
	/// <summary>
	/// This and getTileAfterMe scan linearly by thisIndex and return null when no pooled tile has
	/// the neighbouring index.
	/// </summary>
	public static UIBarBluePrint getTileBeforeMe(int myIndex){
		for (int i = allTilePools.Count, q = 0; q < i; q++) {
			if (allTilePools [q].thisIndex == (myIndex-1)) {
				return allTilePools[q];
			}
		}
		return null;
	}
	public static UIBarBluePrint getTileAfterMe(int myIndex){
		for (int i = allTilePools.Count, q = 0; q < i; q++) {
			if (allTilePools [q].thisIndex == (myIndex+1)) {
				return allTilePools[q];
			}
		}
		return null;
	}
	/// <summary>
	/// Runs only while audio plays and NeedTiles is set; with current index 10 and removeVal 1,
	/// tiles with thisIndex 8 or lower are recycled, and in editor mode (removeVal 5) those at 4 or
	/// lower.
	/// </summary>
	public void checkAndReuseTiles(){
		if (!ZenritroGameAudioSource.mee.mySource.isPlaying) {
			return;
		}
		if (!NeedTiles) {
			return;
		}
		int removeVal = 1;
		if (ZenritroGameAudioSource.ISEditorMode) {
			removeVal = 5; // let it fall to more below into bottom panel
		}
		for (int i = 0; i < allTilePools.Count; i++) {
			if (allTilePools [i].thisIndex < (currentPlayingTileIndex-removeVal)) {
				allTilePools [i].ResetTileNow ();
				mee.createNextPoolUITile(allTilePools[i]);

			}
		}
	}

	/// <summary>
	/// Each dot gets myIndex 0..count-1 and advances the static currentDotIndex once.
	/// </summary>
	public void CreatePoolDots(int count){
		for (int i = 0; i < count; i++) {
			GameObject go = Instantiate (dotRef,mee.tileContainer.transform);
			go.SetActive (true);
			go.GetComponent<clickdots> ().myIndex = i;
			clickdots.currentDotIndex++;
		}
	}
}
