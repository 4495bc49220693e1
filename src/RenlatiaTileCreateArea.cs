using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Responsible for creating Tiles for song in toch game and Editor
/// </summary>
public class RenlatiaTileCreateArea : MonoBehaviour
{
	public static List<float> randomTilePosesHorizantals = new List<float>();

	public static int tillHerePoolPlaced = -1;

	public static int currentPlayingTileIndex = 0;

	/// <summary>
	/// In game and Editor .. bar placement area needed
	/// </summary>
	public static RectTransform myrect;

	/// <summary>
	/// In game and Editor .. imaginary hit line prefab
	/// </summary>
	public RectTransform redLineForHitLIne;

	/// <summary>
	/// In game and Editor .. column drop time numbering
	/// </summary>
	public Text redLineText;

	/// <summary>
	/// In game and Editor .. bar prefab
	/// </summary>
	public GameObject UiTilesBluePrint;

	/// <summary>
	/// In game and Editor .. Immediately previous bar reference
	/// </summary>
	[HideInInspector]
	public UIBarBluePrint previousTile;

	/// <summary>
	/// In game  and Editor .. Where  bars will be placed
	/// </summary>
	public GameObject tileContainer;

	///Vertical position where bar will be placed
	protected int initialContainerPosition = -150;

	///take random values for necessary offset in bar
	protected Vector3 forTileMovement = Vector3.zero;

	///take random values for necessary offset  in red line
	protected Vector3 forRedlineVector = Vector3.zero;

	/// <summary>
	/// In Edit mode .. flag if anymore tiles required after the last tile reached
	/// </summary>
	[HideInInspector]
	public bool NeedTiles = true;

	/// <summary>
	/// For dragging the tiles to merge
	/// </summary>
	public static List<UIBarBluePrint> selectedToMerge = new List<UIBarBluePrint>();

	/// <summary>
	/// In game .. Correction accomplished before this tiles index in this song.
	/// </summary>
	public static int correctionIndex = 0;

	/// <summary>
	/// In game .. Position of the immediately previous tile
	/// </summary>
	public static float lastRandomPos = 0f;

	private void Awake()
	{
	}

	/// <summary>
	/// Get some local variable for future usae.
	/// </summary>
	public void Start()
	{

		initialContainerPosition = ZenritroGameAudioSource.mee.initialContainerPosition;

		randomTilePosesHorizantals.Add(-399);//First Column
		randomTilePosesHorizantals.Add(-199);//Second Column
		randomTilePosesHorizantals.Add(201);//Third Column

		myrect = tileContainer.GetComponent<RectTransform>();




	}
    public void createNextPoolUITile(UIBarBluePrint uiTileInside)
        {
        /// Have larger number of tiles than the song needs.. get out from fake loop
        if (tillHerePoolPlaced < SoundsPage.currentPlayingSongUI.myData.allTimes.Count - 2) 
            {

            tillHerePoolPlaced++;

            /// Start time of the tile which is to be created
            float thisTileIcreatedAt = float.Parse(SoundsPage.currentPlayingSongUI.myData.allTimes[tillHerePoolPlaced]);

            /// Have previous tile ...  (get values only from .. not in case of last tile.)
            if (previousTile != null)
                {
                previousTile.pushMeTowards(thisTileIcreatedAt);/// push my previous tile
                }

            uiTileInside.placeMeAt(thisTileIcreatedAt);  /// Immediate placement and push of this tile

            uiTileInside.thisIndex = tillHerePoolPlaced;  /// Index Reference

            previousTile = uiTileInside;  /// Old tile reference for next  tile  task

            }
        else /// Extra Fake tile.. finish this callingUnit.
            {
            uiTileInside.gameObject.SetActive(false);  
            Debug.LogError("No need tiles..Now..! tillHerePoolPlaced=" + tillHerePoolPlaced+" allTimes="+ SoundsPage.currentPlayingSongUI.myData.allTimes.Count); 
            NeedTiles = false;
            CancelInvoke("checkAndReuseTiles");
            if(previousTile)
                previousTile.pushMeTowards(float.Parse(SoundsPage.currentPlayingSongUI.myData.allTimes[tillHerePoolPlaced]) + 6);
            }
        
        }
    public void createNextPoolUITile(string timeString, UIBarBluePrint uiTileInside)
        {
        tillHerePoolPlaced++;

        float thisTileIcreatedAt = float.Parse(timeString);

        if (previousTile != null)
        {
            previousTile.pushMeTowards(thisTileIcreatedAt);
        }

        uiTileInside.placeMeAt(thisTileIcreatedAt);
        uiTileInside.thisIndex = tillHerePoolPlaced;

        if (tillHerePoolPlaced < SoundsPage.currentPlayingSongUI.myData.allTimes.Count - 1)
            {
            previousTile = uiTileInside;
            }
        }
    protected void createUITile(float audioTime, string audioTimeInString)
		{
		
        GameObject Bar = Instantiate(UiTilesBluePrint, tileContainer.transform);
        Bar.SetActive(true);

        UIBarBluePrint bar = Bar.GetComponent<UIBarBluePrint>();
        if (previousTile != null)
            {
            previousTile.pushMeTowards(audioTime);
            }

        bar.placeMeAt(audioTime);

        bar.thisIndex = Bar.gameObject.transform.GetSiblingIndex();
        if (SoundsPage.currentPlayingSongUI.myData.allTimes.IndexOf(audioTimeInString) != SoundsPage.currentPlayingSongUI.myData.allTimes.Count - 1 )
            {
            previousTile = bar;
            }
		}

	/// <summary>
	/// Instantiate a UI Bar and place it at the given time.
	/// </summary>
	/// <param name="audioTime">creation time</param>
	protected void createUITileForEditing(float audioTime)
		{


		GameObject Bar = Instantiate(UiTilesBluePrint, tileContainer.transform);
		Bar.SetActive(true);

		UIBarBluePrint bar = Bar.GetComponent<UIBarBluePrint>();
		bar.placeMeAt(audioTime);
	}
	public static void MergeFromSelected()
		{
		float  Max=0;
		float Min =1000;
		for(int i=0;i<selectedToMerge.Count;i++)
			{
			if (Max < selectedToMerge [i].icreatedAt) {
				Max=selectedToMerge [i].icreatedAt;
			}
			if (Min > selectedToMerge [i].icreatedAt) {
				Min=selectedToMerge [i].icreatedAt;
			}

			}
		Debug.Log ("Min=" + Min);
		Debug.Log ("Max=" + Max);
		int indexOfHigh=SoundsPage.currentPlayingSongUI.myData.allTimes.IndexOf (Max.ToString("0.00"));
		Debug.Log ("indexOfHigh="+indexOfHigh +" highname="+Max.ToString("0.00"));
		// No time after the latest selected tile (the song's last, or one not in the list): nothing to stretch to.
		if (indexOfHigh < 0 || indexOfHigh + 1 >= SoundsPage.currentPlayingSongUI.myData.allTimes.Count) {
			return;
		}


	    string	toTheFloat= SoundsPage.currentPlayingSongUI.myData.allTimes[indexOfHigh+1];
		Debug.Log ("toTheFloat="+toTheFloat);
		UIBarBluePrint canScaleThis = null;
		for (int i = 0; i < selectedToMerge.Count; i++) {
			if (Min != selectedToMerge[i].icreatedAt) {

				SoundsPage.currentPlayingSongUI.myData.allTimes.Remove (selectedToMerge [i].icreatedAt.ToString ("0.00"));

				RenlatiaCanvasPlayArea. mee.highliterImg.transform.SetParent (myrect, false);
				Destroy (selectedToMerge [i].gameObject);
                RenlatiaCanvasPlayArea.mee.saveButton.gameObject.SetActive(true);
			}
			else
				canScaleThis = selectedToMerge [i];
			}

		if (canScaleThis != null) {
			Debug.Log ("Scaling this="+canScaleThis.name);
			canScaleThis.pushMeTowards(float.Parse(toTheFloat));
		}
	}
}
