/*
 * Persistent toast overlay: showToast sets the text, shows the image and restarts a three-second
 * hide timer, so a newer message gets the full three seconds; without an instance it only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toaster : MonoBehaviour {
	public static Toaster mee;
	public Image toastObj;
	public Text toastTxt;
	// Use this for initialization
	void Awake () {
		mee = this;
		DontDestroyOnLoad(gameObject);
		toastObj.gameObject.SetActive(false);
		Debug.Log("Awake..");
	}
	void Start()
	{
		
	}
	
	public static void showToast(string msg)
	{
		if(mee!=null){
			mee.toastTxt.text = msg;
			mee.toastObj.gameObject.SetActive(true);
			mee.CancelInvoke("hideMe");
			mee.Invoke("hideMe",3f);
		}else{
			Debug.Log("toast="+msg);
		}
	}

	void hideMe()
	{
		toastObj.gameObject.SetActive(false);
	}
}
