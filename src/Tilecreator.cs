/*
 * Each mouse press spawns a flat tile at a height equal to elapsed scaled time; after 0.2 s of
 * holding, the tile grows one unit in y scale per frame until release.
 */
using UnityEngine;

public class Tilecreator : MonoBehaviour {
	public GameObject currentTileToCreate;
	public float Speed=10f;
	private GameObject Tempobj;
	float Yval;
	float timervalue;
	Vector3 pos;
	bool scaleit;

	Vector3 scalevalues=Vector3.one;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	   if(Input.GetMouseButtonDown(0)){
			 Yval=timervalue;
			 scalevalues.y=0;
		     Createtilenow ();
			CancelInvoke("scalenow");
			Invoke("scalenow",0.2f);
			Debug.Log("Keydown...now...");
		}

		if(Input.GetMouseButton(0)&&Tempobj&&scaleit){
			scalevalues.y+=1f;
			 Tempobj.transform.localScale=scalevalues;
		   Debug.Log("Key...now...");
        }

		if(Input.GetMouseButtonUp(0)){
			Tempobj=null;
			scaleit=false;
			CancelInvoke("scalenow");
		}

		// timervalue climbs by Speed per second, so a press after 3 s at Speed 10 places the tile
		// at y 30.
		timervalue+=Speed*Time.deltaTime;
	}

	void Createtilenow(){
	   GameObject o=Instantiate (currentTileToCreate);
		o.transform.localScale=scalevalues;
		pos.y=Yval;
	  o.transform.position=pos;
	  o.transform.parent=this.transform;
		Tempobj=o;
	}

	void scalenow(){
		scaleit=true;
	}
}
