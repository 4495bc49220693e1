/*
 * Each theme segment watches its endPoint's z. The first time that z falls between 100 and 185, it
 * moves Renlatia3DSet.availbleTheme to that z and makes it the current end point, so the segments
 * chain together.
 */
using UnityEngine;

public class theme : MonoBehaviour {

	bool placed=false;
	public Transform endPoint;
	void Start () {
		Debug.Log (endPoint.position.z);
	}
	
	void Update () {
		if (gameObject.name == "theme1") {
			Debug.Log ("y=" + (placed == false && endPoint.position.z < 185f && endPoint.position.z > 100f));
		}
		if (placed == false) {

			if (endPoint.position.z < 185f) {
				if (endPoint.position.z > 100f) {
					placed = true;

					Debug.Log ("AvailbeThem Placed=" + Renlatia3DSet.availbleTheme.name);

					Renlatia3DSet.availbleTheme.transform.position = new Vector3 (Renlatia3DSet.availbleTheme.transform.position.x, Renlatia3DSet.availbleTheme.transform.position.y, endPoint.position.z);
					Renlatia3DSet.currentEndPoint = Renlatia3DSet.availbleTheme.endPoint;
				}
			}
		}

		// Below 100, this segment becomes the next one to be placed and can be placed again; at z
		// 150 it is placed, and at 90 it is recycled.
		if (endPoint.position.z < 100f) {
			Renlatia3DSet.availbleTheme = this;
			placed = false;
		}
	}
}
