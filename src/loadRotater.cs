/*
 * Spins this object every frame and animates trailing dots on the loading text.
 */
using UnityEngine.UI;
using UnityEngine;

public class loadRotater : MonoBehaviour
{
	public GameObject bg;
	public Text loadingTxt;
	void Awake() {
		loadingTxt.text = "Loading.";
		InvokeRepeating("loadingprogress",1f,0.5f);
	}
	
	void Update ()
	{
		transform.Rotate (Vector3.back * 3);
	}


	void loadingprogress ()
	{
		loadingTxt.text = loadingTxt.text+".";
		// "Loading..." is ten characters, so the next dot resets the text to one dot.
		if(loadingTxt.text.Length>10){
			loadingTxt.text = "Loading.";
		}
	}
}
