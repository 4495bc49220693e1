/*
 * A singleton popup that shows a headline and description, and on submit logs the typed feedback
 * and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedBackPopup : MonoBehaviour
{
   
	public Text HeadLine,Description;
    public Text feedBackText;

	public Button[] Buttons;

	private static FeedBackPopup _instance;
	public static FeedBackPopup Instance{ get{
			if (_instance == null) {
				_instance = FindObjectOfType<FeedBackPopup> ();
			}
			return _instance;
		}
	}

	void Awake(){
		// Registers itself and starts hidden, so the popup stays closed until Open is called.
		_instance = this;
		this.gameObject.SetActive(false);
	}

    public void Open(string headlines,string _description)
    {
		HeadLine.text = headlines;
		Description.text = _description;
		this.gameObject.SetActive(true);

    }
	public void Close(){
		this.gameObject.SetActive(false);
	}

    public void FeedBackNow()
    {
        Debug.Log("FeedBack................" + feedBackText.text);
        this.gameObject.SetActive(false);
    }
}
