/*
 * Keeps a shared pool of click-dot markers that register themselves when they wake and drop out
 * when destroyed. PlaceDot reuses the dot with the lowest myIndex, stamps it with the next counter
 * value and moves it to the clicked point.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class clickdots : MonoBehaviour {
	public static clickdots mee;

	public static List<clickdots> myClickDots=new List<clickdots>();
	public static int currentDotIndex=0;
	[HideInInspector]
	public int myIndex;
	RectTransform myrect;

	void Awake () {
		mee = this;

		if (myClickDots.Contains (this) == false) {
			myClickDots.Add (this);
		}
		myrect = GetComponent<RectTransform> ();
	}
	void OnDestroy () {
		myClickDots.Remove (this);
	}
	public static void PlaceDot(Vector2 screenPosition){

		currentDotIndex++;
		// At least one dot must be registered, or indexing [0] throws. With indexes 3, 1, 2 and
		// the counter now at 4, the dot holding 1 gets 4. Ties go to the earliest in the list.
		int lowestIdx = myClickDots [0].myIndex;
		int lowestCounter = 0;
		for (int i = 0; i < myClickDots.Count; i++) {
			if (lowestIdx > myClickDots [i].myIndex) {
				lowestIdx = myClickDots [i].myIndex;
				lowestCounter = i;
			}
		}

		myClickDots [lowestCounter].myIndex = currentDotIndex;

		Vector2 localPosition;
		// Converts the screen point into RenlatiaTileCreateArea's local space.
		RectTransformUtility.ScreenPointToLocalPointInRectangle (RenlatiaTileCreateArea.myrect, screenPosition, RenlatiaCanvasPlayArea.mee.myUICam, out localPosition);


		if (myClickDots[lowestCounter].myrect) {
			myClickDots[lowestCounter].myrect.localPosition = localPosition;

		}
	}
}
