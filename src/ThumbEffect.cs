/*
 * Keeps a static instance whose showMeAt places it at a given X and the current mouse height, and
 * moves the white background image to the world origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThumbEffect : MonoBehaviour {
	public static ThumbEffect mee;
	public Camera Cam;
	public Image whiteBG;
	public Camera myUICam;

	public Image currentLongTile;
	// Use this for initialization
	void Awake () {
		mee = this;
	}
	
	void Start () 
	{
	
	}

	void LateUpdate () {
		if (Input.GetMouseButtonDown(0)) 
		{
		}
	}
	public void showMeAt(float posX)
	{
		mee.transform.position = new Vector3(posX,Input.mousePosition.y,0);
		whiteBG.transform.position=Vector3.zero;
	}
}
