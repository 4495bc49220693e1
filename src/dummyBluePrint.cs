/*
 * A decoy tile whose image starts fully transparent. A first click while
 * RenlatiaCanvasPlayArea.isShocked is 0 sets the shock, counts the click, flashes red, highlights
 * the tile and jumps the audio ahead 1 second. 0.3 seconds later, movebackk takes back 0.4 seconds
 * and re-syncs the tile container, so 10.0 becomes 11.0, then 10.6.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class dummyBluePrint : MonoBehaviour {

	[HideInInspector]
	public Image myImg;
	RectTransform myrect;
	void Awake(){
		myImg = GetComponent<Image> ();
		myImg.DOFade (0, 0);
		myrect = GetComponent<RectTransform> ();

	}
	public void doHighLightNow(){

		// The shared highlighter is reparented here without keeping its world position. It shows
		// at 0.7 alpha, fades to 0.5 over 0.2 seconds, then to 0 over 0.5 seconds, and is then
		// hidden.
		RenlatiaCanvasPlayArea.mee.highliterImg.rectTransform.SetParent (myrect, false);
		RenlatiaCanvasPlayArea.mee.highliterImg.gameObject.SetActive (true);
		RenlatiaCanvasPlayArea.mee.highliterImg.DOFade (.7f, 0);
		RenlatiaCanvasPlayArea.mee.highliterImg.DOFade (.5f, .2f).OnComplete(delegate{
			RenlatiaCanvasPlayArea.mee.highliterImg.DOFade(0,.5f).OnComplete(delegate{
				RenlatiaCanvasPlayArea.mee.highliterImg.gameObject.SetActive(false);
			});
		});
	}

	public void onDummyClick(){

		if (RenlatiaCanvasPlayArea.isShocked == 0) {
			//if you get shocked...level failed

			Debug.Log ("level failed dummy clicked...!");
			myImg.gameObject.SetActive (true);
			RenlatiaCanvasPlayArea.isShocked = 1;
			RenlatiaCanvasPlayArea.CurrentTilesClickedCount++;
			myImg.DOFade (.7f,0);
			myImg.DOColor (Color.red, .1f).OnComplete (delegate {
				myImg.DOFade (0, .1f).OnComplete (delegate {
				});	
			});
			doHighLightNow ();
		
			// Within the last second of the song there is no forward jump, but movebackk still
			// steps back 0.4.
			if (ZenritroGameAudioSource.mee.mySource.time < balutmspectrum.songLenghtRounded - 1) {
				ZenritroGameAudioSource.mee.mySource.time += 1;
			}
			Invoke ("movebackk", .3f);
		} else {
			Debug.Log ("Dummy click...isShocked"+RenlatiaCanvasPlayArea.isShocked);
			//isShocked >0, dont do anything. as this will make it too fast to move
		}

	}
	void movebackk(){
		if (ZenritroGameAudioSource.mee.mySource.time > .4f) {
			ZenritroGameAudioSource.mee.mySource.time -= .4f;
		}
		RenlatiaCanvasPlayArea.prevPlayheadToStart = ZenritroGameAudioSource.mee.mySource.time;
		RenlatiaCanvasPlayArea.mee.moveTileContainerInstant (1111);

	}

}
