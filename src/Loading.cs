/*
 * Reveals the loading text after one second, and hides this whole object once a new level loads.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	public GameObject loadingTxt;


	void Awake()
	{
		loadingTxt.SetActive(false);
		Invoke("showloading", 1f);
	}
	void showloading()
	{
		loadingTxt.SetActive(true);
	}
	void OnLevelWasLoaded(int level)
	{
		gameObject.SetActive(false);
	}
}
