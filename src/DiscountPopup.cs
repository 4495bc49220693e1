using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gift popup: the discount offer with the social rewards that are not done yet.
/// </summary>
public class DiscountPopup : MonoBehaviour
{
	public static DiscountPopup Instance;
	public Text messageTxt;
	public Button subscribeBtn, likeBtn, followBtn;

	void Awake ()
	{
		Instance = this;
		gameObject.SetActive (false);
	}

	public void Open (string message)
	{
		messageTxt.text = message;
		gameObject.SetActive (true);
		refreshButtons ();
	}

	public void Close ()
	{
		gameObject.SetActive (false);
	}

	// A social reward already taken (NewUI's status keys) can't be taken again.
	public void refreshButtons ()
	{
		subscribeBtn.interactable = !PlayerPrefs.HasKey (NewUI.subscribed);
		likeBtn.interactable = !PlayerPrefs.HasKey (NewUI.liked);
		followBtn.interactable = !PlayerPrefs.HasKey (NewUI.followed);
	}
}
