/*
 * Drives the main menu: four info panels slide to local y 0 to open over a black backdrop and back
 * to y 1500 to close, each with a click sound when the game audio source exists. It also refreshes
 * the diamond and lives labels from Storemanager, and Obj lets other scripts such as the purchase
 * pages reach the latest instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavigateButtons : MonoBehaviour
{
    public GameObject _levelSInfoBtn;
    public GameObject _lbInfoBtn;
    public GameObject _livesInfoBtn;
    public GameObject _diamondInfoBtn;
    public GameObject _blackBg;

    public Text AvailableDiamonds;
    public Text AvailableLives;
    public GameObject[] ParticleContainer;
    public static NavigateButtons Obj;
    public Camera Cam;


    void Awake()
    {
        Obj = this;
        // Store data is set up here so that Storemanager is ready before Start reads it for the
        // labels.
        Storemanager.Initializedata();
    }

    void Start()
    {
        _blackBg.SetActive(false);
        CheckAvailableStoreItems();
        if(ZenritroGameAudioSource.mee){
			ZenritroGameAudioSource.playBGSound ();
		}
    }

    public void _levelSInfoOpen()
    {
        _blackBg.SetActive(true);
        iTween.MoveTo(_levelSInfoBtn.gameObject, iTween.Hash("y", 0, "time", 1, "islocal", true));
        Buttonsound();
    }
    public void _levelSInfoClose()
    {
        iTween.MoveTo(_levelSInfoBtn.gameObject, iTween.Hash("y", 1500, "time", 1, "islocal", true));
        // The backdrop hides after 0.1 s while the one-second slide is still running.
        Invoke("BlackBgClose", 0.1f);
        Buttonsound();
    }

    public void _lbInfoOpen()
    {
		_blackBg.SetActive(true);
        iTween.MoveTo(_lbInfoBtn.gameObject, iTween.Hash("y", 0, "time", 1, "islocal", true));
        Buttonsound();
    }
    public void _lbInfoClose()
    {
        iTween.MoveTo(_lbInfoBtn.gameObject, iTween.Hash("y", 1500, "time", 1, "islocal", true));
		 Invoke("BlackBgClose",0.1f);
        Buttonsound();
    }

    public void _livesInfoOpen()
    {
        _blackBg.SetActive(true);
        iTween.MoveTo(_livesInfoBtn.gameObject, iTween.Hash("y", 0, "time", 1, "islocal", true));
        Buttonsound();
    }
    public void _livesInfoClose()
    {
        iTween.MoveTo(_livesInfoBtn.gameObject, iTween.Hash("y", 1500, "time", 1, "islocal", true));
		 Invoke("BlackBgClose",0.1f);
        Buttonsound();
    }

    public void _diamondInfoOpen()
    {
        _blackBg.SetActive(true);
        iTween.MoveTo(_diamondInfoBtn.gameObject, iTween.Hash("y", 0, "time", 1, "islocal", true));
      
        Buttonsound();
    }
    public void _diamondInfoClose()
    {
        iTween.MoveTo(_diamondInfoBtn.gameObject, iTween.Hash("y", 1500, "time", 1, "islocal", true));
		 Invoke("BlackBgClose",0.1f);
        Buttonsound();
    }

    /// <summary>
    /// Each close method invokes this by name, so renaming it breaks those delayed calls.
    /// </summary>
    public void BlackBgClose()
    {
        _blackBg.SetActive(false);
    }
    // Update is called once per frame
    void Update()
	{

	}

	public void Buttonsound(){
		if(ZenritroGameAudioSource.mee){
			ZenritroGameAudioSource.playClickSound();
		}
	}
    /// <summary>
    /// Called from Start and after lives purchases to keep both labels in step with the stored
    /// values.
    /// </summary>
    public void CheckAvailableStoreItems()
    {
        AvailableDiamonds.text = "" + Storemanager.GetDiamonds();
        AvailableLives.text = "" + Storemanager.GetLives();
    }
}
