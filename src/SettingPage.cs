/*
 * Slides this panel along local X with iTween: OpenPage moves it to 0 in one second, ClosePage to
 * a caller-given X and duration.
 */
using UnityEngine;
public class SettingPage : MonoBehaviour {
	public Transform SettingsPage;

	public static SettingPage mee;
	void Awake()
	{
		mee = this;
	}




	public void OpenPage()
	{

		iTween.MoveTo(this.transform.gameObject, iTween.Hash("x",0,"time",1,"islocal",true));


	}

	public void ClosePage(int  xValue , float tValue)
	{
		iTween.MoveTo(this.transform.gameObject, iTween.Hash("x",xValue,"time",tValue,"islocal",true));


	}

	// Update is called once per frame
	void Update () {
	
	}
}
