/*
 * Shows the popup ad image once GameConfigs2018 provides it. From Start it polls every three
 * seconds, keeping the button disabled, the image transparent and the download strip hidden until
 * popupAdImg is set. It then applies the sprite, enables everything and stops polling.
 */
using UnityEngine;
using UnityEngine.UI;

public class popupAdForEveryPage : MonoBehaviour
{
	public static popupAdForEveryPage mee;
	public static string mypackageID=string.Empty;
	private Button myBtn;
	private  Image myImg;
	private GameObject downloadStrip;
	
	void Start()
	{
		
		mee=this;
		InvokeRepeating("checkMee",0,3);
		
		myBtn=GetComponent<Button>();
		myImg=GetComponent<Image>();
		// The strip is the first Image below this one's own.
		Image[] images=GetComponentsInChildren<Image>();
		downloadStrip=images.Length>1?images[1].gameObject:null;
	
	}
	
	void checkMee()
	{
		
		if(GameConfigs2018.popupAdImg!=null)
		{
			
			Image mineImg=GetComponent<Image>();
			mineImg.sprite =GameConfigs2018.popupAdImg;
			CancelInvoke("checkMee");
			if(myBtn!=null)myBtn.interactable=true;
			if(myImg)myImg.color=Color.white;
			if(downloadStrip)downloadStrip.SetActive(true);
		}
		else
		{
			if(myBtn!=null)myBtn.interactable=false;
			if(myImg)
			{
				Color transparent=Color.white;
				transparent.a=0;
				myImg.color=transparent;
			}
			if(downloadStrip)downloadStrip.SetActive(false);	
		}
		
	}
	/// <summary>
	/// Unlike checkMee, this enables the Image but leaves its colour, the button and the strip
	/// unchanged.
	/// </summary>
	public void setImageForPopup()
	{
		Image mineImg=GetComponent<Image>();
		mineImg.enabled=true;
		mineImg.sprite =GameConfigs2018.popupAdImg;
	}
	
	public void gotoPopupAd()
	{
		// Does nothing until a click link is available.
		if(!string.IsNullOrEmpty(GameConfigs2018.popupAdClickLink))
		{
			GameConfigs2018.openURL(GameConfigs2018.popupAdClickLink);
		}
	}
	
	
	
}
