using UnityEngine;

public class StorePage : MonoBehaviour {
	public Transform TaskPage;

	public static StorePage mee;

	// Use this for initialization
	void Start () {
		// Set in Start, so other scripts' Awake cannot use it yet.
		mee = this;
	}
	public void OpenPage()
	{

		// Slides to local x 0 over one second; only x changes.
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
