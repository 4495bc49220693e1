/*
 * Shows a 512-bar audio spectrum and a seek slider for the song playing in
 * ZenritroGameAudioSource. Start builds the bars and sizes the slider to the clip length.
 * FixedUpdate keeps the slider in step with playback. In editor mode, for a song with no JSON yet,
 * it also turns sharp rises in the tallest bar into tiles, and after playback stops it saves them
 * once through RenlatiaEditorAndSaver.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class balutmspectrum : MonoBehaviour {
	public static balutmspectrum mee = null;

	public GameObject graphArea;

	bool startCheckingNow;

	public Image[] allUIBArs;
	public Image parentUI;
	public GameObject copyObj;

	private Image currentTallBar;
	private float prevTallBarY;
	public float[] samples = new float[512];
	public Image heartBeat;
	public Image noiseImg;
	public float maxScale = 1f;
	public float maxScaleForUI = 1f;
	private float prevTimeTheTileCreated;
	public static UIBarBluePrint lastTileToEndCreating;

	private float incrementor;
	bool stopThisFixedUpdate;

	public static float songLenghtRounded;
	public Slider focusSlider;
	public static bool beingDraggedSlider = false;
	public Slider tingLeveler;

	void Awake () {
		mee = this;
	
	}

	void Start () {

		focusSlider.minValue = 0;
		focusSlider.maxValue = SoundsPage.currentPlayingSongUI.myClip.length;

		for (int i = 0; i < 512; i++) {
			GameObject drag = Instantiate (copyObj);	
			drag.transform.SetParent (parentUI.transform, false);
		}
		// GetComponentsInChildren also returns parentUI's own Image at index 0, so FixedUpdate
		// reads bar i + 1 for sample i.
		allUIBArs = parentUI.GetComponentsInChildren<Image> ();
		Debug.Log ("songLenghtRounded Editor=" + songLenghtRounded);

		// Arms the end-of-song check 15 seconds from now; until then, a source that is not playing
		// does not end the recording.
		if (SoundsPage.currentPlayingSongUI.isJsonAvailble == false) {
			Invoke ("checkAfterWithDelay", 15);
		}




	}
	void checkAfterWithDelay(){
		startCheckingNow = true;
	}
	void FixedUpdate () {
		if (stopThisFixedUpdate == true) {
			return;
		}
		// Songs under 5 seconds skip everything below, the slider sync included.
		if (songLenghtRounded < 5) {
			Debug.Log ("small sound..");
			return;//small sound that too playMode AR
		}


		// While dragging, the slider is pulled back by a step that grows by 0.0001 each fixed
		// step, so after 10 steps it has moved back 0.0055 in all.
		if (beingDraggedSlider == false) {
			focusSlider.value = ZenritroGameAudioSource.mee.mySource.time;
			incrementor = 0;
		} else {
			incrementor += 0.0001f;
			mee.focusSlider.value -= incrementor;

		}
		if (ZenritroGameAudioSource.ISEditorMode == false) {
			return;
		}
		if (SoundsPage.currentPlayingSongUI.isJsonAvailble == true) {
			return; //play mode has Json, it generates spectrum every time...so dont waste cpu.
		}

		//End this propogation if the audio stops being played..or Song End...
		if (startCheckingNow == true && SoundsPage.currentPlayingSongUI.isJsonAvailble == false && ZenritroGameAudioSource.mee.mySource.isPlaying==false) {
			startCheckingNow = false;
			Debug.Log ("Audio Playing End....#######");
			RenlatiaCanvasPlayArea.mee.stopSongNow ();


			//last tile creation Ending
			if (lastTileToEndCreating != null) {
				Debug.Log ("lastTile Finish it.");
				lastTileToEndCreating.name = lastTileToEndCreating.name + "_last";
				lastTileToEndCreating.pushMeTowards (songLenghtRounded+1.5f);

			}//last tile creation end.


			if (SoundsPage.currentPlayingSongUI.isJsonAvailble == false) {
				RenlatiaEditorAndSaver.mee.saveToJson ();
			} else {
				//should not come here
				Zenritro_Utils2018.jarToast ("Piano:isJsonAvailble..! should not come here at END");
			}

			stopThisFixedUpdate = true;

			return;
		}



		// Bar height is sample * maxScaleForUI + 1, so silence leaves a bar at 1; with
		// maxScaleForUI 50, a sample of 0.02 gives 2.
		ZenritroGameAudioSource.mee.mySource.GetSpectrumData (samples,0,FFTWindow.Blackman );
		for (int i = 0; i < 512; i++) {
			allUIBArs [i + 1].rectTransform.localScale = new Vector3 (1, (samples [i]) * (maxScaleForUI) + 1, 1);
		

			if (currentTallBar == null || currentTallBar.rectTransform.localScale.y < allUIBArs [i + 1].rectTransform.localScale.y) {				
				currentTallBar = allUIBArs [i + 1];
			}

		}



		// A tile needs at least 0.1 seconds of audio since the last one, and a tallest bar above
		// 1.4 times the last step's value: from 2.0, a rise to 2.9 passes, since 2.9 > 2.8.
		if (ZenritroGameAudioSource.mee.mySource.time > (prevTimeTheTileCreated + 0.1f)) {
			if (currentTallBar.rectTransform.localScale.y > prevTallBarY * 1.4f) {
				
				heartBeat.gameObject.SetActive (true);
				Invoke ("heartbeathide", 0.05f);

				prevTimeTheTileCreated = ZenritroGameAudioSource.mee.mySource.time;
				RenlatiaCanvasPlayArea.mee.createNextPoolUITile ("" + ZenritroGameAudioSource.mee.mySource.time.ToString ("0.00"), RenlatiaCanvasPlayArea.getTileFromPoolAndPlaceAt ());
			}
		}
		// This is updated on every step, so the 1.4 rule compares consecutive steps.
		prevTallBarY = currentTallBar.rectTransform.localScale.y;

	}
	void heartbeathide(){
		heartBeat.gameObject.SetActive (false);
	}
	void noisehide(){
		noiseImg.gameObject.SetActive (false);
	}

	public void OnDraggingSlider(){
		
		beingDraggedSlider = true;
		Debug.Log ("dragging..!");
	}
	public void OnEndDraggingSlider(){
		beingDraggedSlider = false;
		Debug.Log ("dragging..!");
	}


	/// <summary>
	/// Only acts during a drag: it seeks the audio unless the slider is at 0 or its maximum, then
	/// stores the audio time either way.
	/// </summary>
	public void onSliderChange(){
		if (beingDraggedSlider == false) {
			return;
		}
		if (focusSlider.value > 0 && focusSlider.value != focusSlider.maxValue) {
			ZenritroGameAudioSource.mee.mySource.time = focusSlider.value;
		
		}



		RenlatiaCanvasPlayArea.prevPlayheadToStart = ZenritroGameAudioSource.mee.mySource.time;
	}


	public void onTingLevelChanged(){
	}
}
