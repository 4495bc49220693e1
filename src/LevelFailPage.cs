using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown panel for a failed level. Slides in on OpenPage and slides itself away once timeLeft
/// runs out.
/// </summary>
public class LevelFailPage : MonoBehaviour {

	public GameObject levelFail_Page, black_Bg;
    public static LevelFailPage mee;
    public float timeLeft = 10;     
	// Use this for initialization
	void Start () {

        mee = this; 
        levelFail_Page.SetActive(false);
	}
    public void OpenPage()
    {
        black_Bg.gameObject.SetActive(true); 
        levelFail_Page.SetActive(true); 
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 0.5f, "islocal", true));
    }
    public void ClosePage(int yValue, float tValue)
    {
        black_Bg.gameObject.SetActive(false); 
        iTween.MoveTo(gameObject, iTween.Hash("y", yValue, "time", tValue, "islocal", true));
        // Resetting stops ClosePage from repeating every frame and restarts the countdown.
        timeLeft = 10;
    }
	// Update is called once per frame
	void Update () 
    {
        // The countdown runs from the first frame this component is enabled, not from OpenPage;
        // ClosePage starts it again.
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0)
        { 
			print ("Game over...........");
            ClosePage(1000,1f); 
        
        
        }
	}

    
}
