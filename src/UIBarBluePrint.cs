/*
 * Controls one timed tile in a rhythm game's scrolling track. placeMeAt records the tile's audio
 * time in the shared song time list and sets its vertical position to time times 1111.
 * pushMeTowards then stretches the tile up to the next tile's time, and any tile 700 units or
 * taller becomes a draggable long tile. In editor mode a click splits, selects for merging or
 * deletes a time entry. In play mode a click counts a hit only in order, and Update flags the
 * first tile that scrolls past unhit as shocked. For long tiles, pointer events and LateUpdate
 * turn container movement into a fill amount and a thumb position, and a near-complete hold shows
 * bonus text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UIBarBluePrint : MonoBehaviour, IPointerExitHandler,IPointerUpHandler,IPointerDownHandler
{
	public Text startTxt;
	public Image myImg;
	public float icreatedAt;
	/// <summary>
	/// World-space Y below which an unhit tile counts as missed in Update.
	/// </summary>
	int Ypositiovalue=-75;

	[HideInInspector]
	public int thisIndex=-1;
	private RectTransform rt;
	/// <summary>
	/// Tile length in local units, set by pushMeTowards as (next time minus own time) times 1111;
	/// it drives the fill, the thumb position and the bonus count.
	/// </summary>
	float height;
	[HideInInspector]
	public bool igotClick;

	int DefaultHight1=320;
	int DefaultHight2=520;

	public Image Overlapimage;
	public Image Thumbeffect;
	public GameObject Maineffect;

	public bool IsDragable;
	public bool IsDragnow;	
	Vector3 pos;
	float Minvalue;
	float Maxvalue;
	/// <summary>
	/// pos1 is the container's Y at pointer down, and pos2 is the container's current Y minus 175,
	/// refreshed every frame of a drag; their difference over height gives the fill.
	/// </summary>
	public float pos1;
	public float pos2;
	public float Thumboffsetvalue;

	float speed=0.1f;



	/// <summary>
	/// Caches the RectTransform and falls back to the tile's own Image, because placeMeAt and
	/// pushMeTowards both need them.
	/// </summary>
	void Awake()
	{
		if (myImg == null)
		{
			myImg = GetComponent<Image> ();
		}
		Destroy (startTxt);
		rt = GetComponent<RectTransform> ();
	}

	/// <summary>
	/// Times are stored as "0.00" strings, so the IndexOf lookups in onClickThis only match when
	/// they use this same formatting.
	/// </summary>
	public void placeMeAt(float audioTime)
	{	
		icreatedAt = audioTime;

		// With correctionIndex 0 the time is appended and this tile waits as the last tile whose
		// end is not yet set. Otherwise it is inserted at the index that a split chose.
		if (RenlatiaTileCreateArea.correctionIndex == 0) {
			if (!SoundsPage.currentPlayingSongUI.isJsonAvailble) {
				SoundsPage.currentPlayingSongUI.myData.allTimes.Add (audioTime.ToString ("0.00"));
			}

			balutmspectrum.lastTileToEndCreating = this;
		} else {
			Debug.Log ("new correction Tile at=" + RenlatiaTileCreateArea.correctionIndex + " name=" + icreatedAt.ToString ("0.00"));
			SoundsPage.currentPlayingSongUI.myData.allTimes.Insert (RenlatiaTileCreateArea.correctionIndex, audioTime.ToString ("0.00"));
		}

		if (startTxt != null) {
			startTxt.text = icreatedAt.ToString ("0.00");
		}
		name=icreatedAt.ToString("0.00");

		// The chosen slot takes the previous x value and lastRandomPos takes the new one. For
		// example, with slots [a,b,c], last d and pick 1, the tile goes to b, the slots become
		// [a,d,c] and last becomes b, so the next tile cannot reuse b unless the slots hold
		// duplicates.
		if (RenlatiaTileCreateArea.lastRandomPos == 0 || ZenritroGameAudioSource.ISEditorMode) {
			RenlatiaTileCreateArea.lastRandomPos = 1.4f;
			// For example, a time of 2.50 gives a local Y of 2777.5.
			rt.localPosition = new Vector3 (RenlatiaTileCreateArea.lastRandomPos, audioTime * 1111, 0);
		} else {
			int rndPos = Random.Range (0, 3);
			float randomPos = RenlatiaTileCreateArea.randomTilePosesHorizantals [rndPos];

			rt.localPosition = new Vector3 (randomPos, audioTime * 1111, 0);

			RenlatiaTileCreateArea.randomTilePosesHorizantals[rndPos]=RenlatiaTileCreateArea.lastRandomPos;
			RenlatiaTileCreateArea.lastRandomPos = randomPos;
		}

		// After an insert, the old next time sits at correctionIndex + 1, so the new tile
		// stretches to it. Resetting the index to 0 makes later placements append again.
		if (RenlatiaTileCreateArea.correctionIndex != 0) {		//lets update very late next one..
			pushMeTowards (float.Parse (SoundsPage.currentPlayingSongUI.myData.allTimes [RenlatiaTileCreateArea.correctionIndex + 1]));
			RenlatiaTileCreateArea.correctionIndex = 0;

			RenlatiaCanvasPlayArea.mee.saveButton.gameObject.SetActive (true);
		}
	}

	public void pushMeTowards(float myNextTileTime)
	{
		// For example, own time 2.00 (y 2222) and next 2.70 (y 2999.7) give a height of 777.7,
		// which is at least 700 and so makes a long draggable tile.
		height = myNextTileTime * 1111 - rt.localPosition.y;

		if (height >= 700) {
			myImg.sprite = RenlatiaCanvasPlayArea.mee.lineTileForLongerTiles;
			myImg.color = Color.white;
			Overlapimage.gameObject.SetActive(true);
			IsDragable = true;
			// This must follow the height assignment, because the overlay is sized from height.
			Setminmaxvalue (); //Default values set here
		}

		rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
		balutmspectrum.lastTileToEndCreating = null;
	}

	public void onClickThis()
	{
		if (ZenritroGameAudioSource.ISEditorMode) {
			// The song's last tile has no next time to split towards.
			if (RenlatiaCanvasPlayArea.splitMode && SoundsPage.currentPlayingSongUI.myData.allTimes.IndexOf (icreatedAt.ToString ("0.00")) < SoundsPage.currentPlayingSongUI.myData.allTimes.Count - 1) {
				
				// correctionIndex becomes the index of the next time and stays set, so placeMeAt
				// inserts the next placed time there. For example, times 3.00 and 4.00 give
				// halfTime 0.5, which shortens this tile to 3.50 and requests a tile at "3.50".
				RenlatiaTileCreateArea.correctionIndex=SoundsPage.currentPlayingSongUI.myData.allTimes.IndexOf( icreatedAt.ToString ("0.00"))+1;

				float halfTime=(float.Parse(SoundsPage.currentPlayingSongUI.myData.allTimes[RenlatiaTileCreateArea.correctionIndex])-icreatedAt)/2;

				pushMeTowards (icreatedAt + halfTime);
				RenlatiaCanvasPlayArea.mee.createTileForEditing ((icreatedAt + halfTime).ToString ("0.00"));
			}
			if (RenlatiaCanvasPlayArea.mergeMode==1 && !RenlatiaTileCreateArea.selectedToMerge.Contains(this)) {
				RenlatiaTileCreateArea.selectedToMerge.Add(this);
			}
			// The highlighter may be parented to this tile by doHighLightNow, so it is moved back
			// first; otherwise Destroy would take it down with the tile.
			if (RenlatiaCanvasPlayArea.deleteMode) {
				SoundsPage.currentPlayingSongUI.myData.allTimes.Remove (icreatedAt.ToString ("0.00"));
				RenlatiaCanvasPlayArea.mee.highliterImg.transform.SetParent (RenlatiaTileCreateArea.myrect, false);
				Destroy (this.gameObject);
				RenlatiaCanvasPlayArea.mee.saveButton.gameObject.SetActive (true);
			}
		}//editor mode..
		else {
			// A tile accepts a hit only when it is the first tile, when no earlier tile is found,
			// or when the earlier tile is already hit, which keeps hits in order.
			UIBarBluePrint pTile = RenlatiaCanvasPlayArea.getTileBeforeMe (thisIndex);

			if (RenlatiaCanvasPlayArea.isShocked !=0) {	//some tile is shocked.
				if (thisIndex == 0 || pTile==null || pTile.igotClick) {		//if first tile or previous tile is hitted.
					RenlatiaCanvasPlayArea.resumeFromClickOly ();
				}
			}

			if (!igotClick && RenlatiaCanvasPlayArea.isShocked ==0) {

				if (thisIndex == 0 || pTile==null || pTile.igotClick) {
					RenlatiaTileCreateArea.currentPlayingTileIndex = thisIndex;
					RenlatiaCanvasPlayArea.nextCurrentTile = RenlatiaCanvasPlayArea.getTileAfterMe (thisIndex);
					RenlatiaCanvasPlayArea.mee.highliterImg.gameObject.SetActive (false);
					RenlatiaCanvasPlayArea.mee.defaultTileColor.a = 1;
					myImg.color = RenlatiaCanvasPlayArea.mee.defaultTileColor;
					// Normal tiles fade to alpha 0.3 and add to the clicked count. Long tiles fade
					// to 0.5 and are not counted here.
					if (IsDragable == false) {
					RenlatiaCanvasPlayArea.mee.FadeTileColor.a = 0.3f;
					myImg.color = RenlatiaCanvasPlayArea.mee.FadeTileColor;
					RenlatiaCanvasPlayArea.CurrentTilesClickedCount++;
					} 
					else 
					{
					RenlatiaCanvasPlayArea.mee.FadeTileColor.a = 0.5f;
					myImg.color = RenlatiaCanvasPlayArea.mee.FadeTileColor;
					}
					igotClick = true;
					RenlatiaCanvasPlayArea.makeVolume1 ();

					// Starts the fill tracking in LateUpdate, which only acts for draggable tiles.
					IsDragnow = true;

					if(IsDragable==true)

					{
					Thumbeffect.gameObject.SetActive(true);
						Maineffect.SetActive(true);
					}


				}
			}
		}
	}

	public void doHighLightNow()
	{
		// With worldPositionStays false, the highlighter keeps its local layout relative to the
		// tile.
		RenlatiaCanvasPlayArea.mee.highliterImg.transform.SetParent (rt, false);
		RenlatiaCanvasPlayArea.mee.highliterImg.gameObject.SetActive (true);
		RenlatiaCanvasPlayArea.mee.defaultHighLighterColor.a = 0.5f;
		RenlatiaCanvasPlayArea.mee.highliterImg.color = RenlatiaCanvasPlayArea.mee.defaultHighLighterColor;
	}

	void Update()
	{
		// Setting isShocked to 1 stops every other tile's check, so only the first missed tile is
		// flagged until that flag is cleared.
		if (RenlatiaCanvasPlayArea.mee.EndingThisAndNextLooping==false && !igotClick && RenlatiaCanvasPlayArea.isShocked == 0) {

			if (this.transform.position.y < Ypositiovalue) {	//tile was not clicked at time 
				Debug.Log ("Shock..!" + this.gameObject.name + " index=" + thisIndex);
				RenlatiaCanvasPlayArea.isShocked = 1;

				if (IsDragable == false)
				{
				myImg.color = RenlatiaCanvasPlayArea.mee.shockTileColor;
				}
				else
				{
				myImg.color = Color.red;
				}

				doHighLightNow ();
			}
		}
	}

	void LateUpdate()

	{
		if(IsDragable==false)
		{
			return;
		}

		if (IsDragnow == true) 

		{			
			// Because pos2 is offset by 175, the fill starts above zero. With height 1000 and no
			// movement it is 175/1000 = 0.175, and after a 325-unit drop it is 500/1000 = 0.5,
			// which puts the thumb at y 555.
			pos2=RenlatiaCanvasPlayArea.mee.tileContainer.transform.localPosition.y - 175;//Grid position 

			Overlapimage.fillAmount = (pos1-pos2)/height;
			Overlapimage.fillAmount=Mathf.Clamp(Overlapimage.fillAmount, 0,1);

			Thumboffsetvalue=Overlapimage.fillAmount;
			Thumboffsetvalue=Mathf.Clamp(Thumboffsetvalue, 0,1);

			pos = Thumbeffect.transform.localPosition;
			pos.y =Thumboffsetvalue*height+55;
			// A Lerp with t = 1 returns the target exactly, so the thumb snaps to it.
			Thumbeffect.transform.localPosition =Vector3.Lerp(Thumbeffect.transform.localPosition,pos,1);



		}


	}
	//Function used for calculate new min max value according to the tile hight
	void Setminmaxvalue()
	{
		Minvalue= - height/2+128;//Starting value Of Thumb effect
		Maxvalue=height/2+25;// Ending value of Thumb effect

		// Puts the thumb back at y 0 and empties the fill, so a new long tile starts with no
		// progress.
		pos = Thumbeffect.transform.localPosition;
		pos.y=0;
		Thumbeffect.transform.localPosition = pos;

		Overlapimage.fillAmount=0;
		Thumboffsetvalue=0;

		// The overlay spans the full tile length, so a fill amount maps directly onto the tile's
		// height.
		Overlapimage.rectTransform.sizeDelta=new Vector2(200,height);
	}
		
//Pointer down functions 
	public void OnPointerDown(PointerEventData ped)
	{

		// Captures the drag baseline; LateUpdate measures movement from it.
		pos1=pos2= RenlatiaCanvasPlayArea.mee.tileContainer.transform.localPosition.y;//Grid position 
	}
//Pointer up functions 
	public void OnPointerUp(PointerEventData ped)
	{
		IsDragnow = false;
		//Showing bonus text animation
		if(IsDragable==true && Thumboffsetvalue>=0.85f && height>=400)
		{
			if(GamePlayUI.mee)
			{
				GamePlayUI.mee.ShowBounstextanim(Mathf.CeilToInt(height/400));
			}
		}

		Maineffect.gameObject.SetActive(false);

	}
	//Pointer Exit functions 
	public void OnPointerExit(PointerEventData ped)
	{
		IsDragnow = false;

		//Showing bonus text animation
		if(IsDragable==true && Thumboffsetvalue>=0.85f&&height>=400)
		{
			if(GamePlayUI.mee)
			{
				GamePlayUI.mee.ShowBounstextanim(Mathf.CeilToInt(height/400));
			}
		}

		Maineffect.gameObject.SetActive(false);

	}

	/// <summary>
	/// Returns the tile to its plain state for reuse. The sprite is cleared and IsDragable is
	/// false, so pushMeTowards must run again to restore long-tile behaviour.
	/// </summary>
	public void ResetTileNow()
	{
		this.gameObject.SetActive (true);
		igotClick=false;

		RenlatiaCanvasPlayArea.mee.defaultTileColor.a = 1;
		myImg.color = RenlatiaCanvasPlayArea.mee.defaultTileColor;
		myImg.sprite = null;

		IsDragnow = false;
		Overlapimage.fillAmount = 0;
		pos = Thumbeffect.transform.localPosition;
		pos.y =0;
		Thumbeffect.transform.localPosition =pos;;
		Thumbeffect.gameObject.SetActive(false);
		Overlapimage.fillAmount = 0;
		pos1=pos2=0;
		Thumboffsetvalue=0;
		Maineffect.gameObject.SetActive(false);
		IsDragable=false;
	}
}
