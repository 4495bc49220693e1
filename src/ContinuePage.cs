/*
 * Slides a continue panel over a dark background to local y 0, then slides it away once a
 * countdown in Update drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinuePage : MonoBehaviour
{

	public GameObject continue_Page,black_Bg;
    /// <summary>
    /// Set in Start, so other scripts can reach the page through it only after Start has run.
    /// </summary>
    public static ContinuePage mee;
    public float timeLeft = 10.0f;

    #region MonoBehaviour Callbacks

    void Start()
    {
        mee = this;
        continue_Page.SetActive(false);
    }

    public void OpenPage()
    {
        black_Bg.gameObject.SetActive(true);
        continue_Page.SetActive(true);
        iTween.MoveTo(this.transform.gameObject, iTween.Hash("y", 0, "time", 0.5f, "islocal", true));
    }

    public void ClosePage(int yValue, float tValue)
    {
        black_Bg.gameObject.SetActive(false);
        iTween.MoveTo(this.transform.gameObject, iTween.Hash("y", yValue, "time", tValue, "islocal", true));
        // Restarting the countdown here stops Update from calling ClosePage again on the next
        // frame.
        timeLeft = 10;
        // Hides the panel after one second, the same length as the slide that Update requests.
        Invoke("ContinuePageDelay", 1f);
    }

    public void ContinuePageDelay()
    {
        continue_Page.SetActive(false);
    }

	void Update () 
	{

        timeLeft -= Time.deltaTime;
        if (timeLeft < 0)
        {
            print("Game over...........");
            ClosePage(1000, 1);
        }
        else
        {
            print("..................");
        }
	}

    #endregion

}
