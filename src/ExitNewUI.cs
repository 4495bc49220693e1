/*
 * Drives an exit or more-games popup that shows two promotional images, each opening its own link.
 * Start keeps either the portrait or the landscape layout and must run before setImagesAndData or
 * ONorOff, because it assigns the panel and image slots they use. loadAllExitImages parses the
 * "exitimages" config entry and downloads each image asynchronously into allExitImagesAndlinks.
 * ONorOff toggles the panel; when opening, it fills both slots from the list and then shuffles it.
 * Escape on the menu page toggles the popup, and Yes quits the application.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class ExitNewUI : MonoBehaviour
{
    public Image portrateImg, landscape;
    public Image img1, img2,img3, img4;
    private Image currentImg1, currentImg2;
    private string linktoExit1, linktoExit2;
    private Image currentPanel;

	/// <summary>
	/// This things related UI elements only.
	/// </summary>
	[SerializeField]Text headLineP,headLineL;
	[SerializeField]Button btnYP,btnNP,btnYL,btnNL,mgCloseP,mgCloseL;
    public List<exitImageDetails> allExitImagesAndlinks = new List<exitImageDetails>();
    void Awake()
    {
      

    }

    void Start()
    {
        this.gameObject.SetActive(true);
		// Only one layout survives: the other layout's Image component is destroyed, and the kept
		// panel is hidden until ONorOff opens it.
		if (!GameConfigs2018.isLandScapeGame) {
			portrateImg.gameObject.SetActive(false);
			Destroy (landscape);
			currentImg1 = img1;
			currentImg2 = img2;
			currentPanel = portrateImg;
			Debug.Log ("Destroyed LandScape..!");
		} else {
			landscape.gameObject.SetActive(false);
			Destroy (portrateImg);
			currentImg1 = img3;
			currentImg2 = img4;
			currentPanel = landscape;
		}
    }

    public void setImagesAndData(Sprite texture1, Sprite texture2, string linkto1, string linkto2)
    {
        linktoExit1 = linkto1;
        linktoExit2 = linkto2;
        // With fewer than two loaded entries, the sprite passed here can be null.
        currentImg1.sprite = texture1;
        currentImg2.sprite = texture2;
    }

    public void OnClickImg1()
    {
        Debug.Log("OnClickImg1=" + linktoExit1);
        GameConfigs2018.openURL(linktoExit1);
    }

    public void OnClickImg2()
    {
        Debug.Log("OnClickImg2=" + linktoExit2);
        GameConfigs2018.openURL(linktoExit2);
    }

    public void OnNoClick()
    {
        
        Debug.Log("OnNoClick=" + linktoExit2);
        currentPanel.gameObject.SetActive(false);
        
      
    }

    public void OnYesClick()
    {
        Debug.Log("OnYesClick=" );
        Application.Quit();

    }

    public void ONorOff(bool fromMoregamesButton=false)
    {
        // A second call, such as another Escape press, closes the popup.
        if (currentPanel.gameObject.activeInHierarchy)
        {
            currentPanel.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("show it..!"+allExitImagesAndlinks.Count);
            Sprite finalsprite1 = null, finalsprite2 = null;
            string link1 = string.Empty, link2 = string.Empty;
            Debug.Log("allExitImagesAndlinks.Count=" + allExitImagesAndlinks.Count);
            // Only the first two entries are used. Example: with entries A, B, C the popup shows A
            // and B; with none, both sprites stay null and both links empty.
            for (int a=0; a < allExitImagesAndlinks.Count; a++)
            {

                if (finalsprite1 == null)
                {
                    finalsprite1 = allExitImagesAndlinks[a].myImg;
                    link1 = allExitImagesAndlinks[a].myLink;
                }
                else if (finalsprite2 == null)
                {
                    finalsprite2 = allExitImagesAndlinks[a].myImg;
                    link2 = allExitImagesAndlinks[a].myLink;
                }
            }
             
                setImagesAndData(finalsprite1, finalsprite2, link1, link2);
                currentPanel.gameObject.SetActive(true);


            // Shuffling happens after the slots are filled, so it changes only what the next
            // opening shows.
            allExitImagesAndlinks = allExitImagesAndlinks.OrderBy(x => Random.value).ToList();
			// The more-games mode hides Yes and No and shows the close buttons in both layouts;
			// the quit mode reverses this.
			if (fromMoregamesButton) {
				if (GameConfigs2018.isLandScapeGame) {
					btnNL.gameObject.SetActive (false);
					btnYL.gameObject.SetActive (false);
					headLineL.text = "More games";
				} else {
					btnNP.gameObject.SetActive (false);
					btnYP.gameObject.SetActive (false);
					headLineP.text = "More games";
				}

				mgCloseL.gameObject.SetActive (true);
				mgCloseP.gameObject.SetActive (true);
			} else {
				if (GameConfigs2018.isLandScapeGame) {
					btnNL.gameObject.SetActive (true);
					btnYL.gameObject.SetActive (true);
				} else {
					btnNP.gameObject.SetActive (true);
					btnYP.gameObject.SetActive (true);
				}
				headLineL.text = "Do you want to Quit?";
				headLineP.text = "Do You want to Quit?";
				mgCloseL.gameObject.SetActive (false);
				mgCloseP.gameObject.SetActive (false);
			}
		}
    }

  
  
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back presses act only on the menu page.
            if (GameConfigs2018.currentPageType==AdsPageType.menu)
            {
				Debug.Log ("BAck Click..!");
                ONorOff();
            }

        }
    }

    #region Loading_the_All_images_for_ExitPopup

    public void loadAllExitImages()
    {
       

        getallImagesForExit();


       
    }

    void getallImagesForExit()
    {
        // The value "false" switches the exit images off.
        if (GameConfigs2018.finalDataDictionary["exitimages"] != "false")
        {
            string[] sets = GameConfigs2018.finalDataDictionary["exitimages"].Split(GameConfigs2018.SetsSeps
                , System.StringSplitOptions.RemoveEmptyEntries);
            Debug.Log(GameConfigs2018.finalDataDictionary["exitimages"]);
            for (int k = 0; k < sets.Length; k++)
            {
                // A set needs at least three fields: index 1 is the image URL and index 2 the
                // link.
                string[] setsData_img = sets[k].Split(GameConfigs2018.Seps, System.StringSplitOptions.RemoveEmptyEntries);

                if (setsData_img.Length > 2)
                {
                    Debug.Log("Cloud exitimages count=" + allExitImagesAndlinks.Count + " getAllSets=" + sets.Length);
                    // Downloads run concurrently, so list order follows completion order, not
                    // config order.
                    StartCoroutine(LoadImageForPopup(setsData_img[1], setsData_img[2]));
                }

            }
        }
    }

    IEnumerator LoadImageForPopup(string imageUrl, string linkto)
    {
        WWW www = new WWW(imageUrl);
        yield return www;
        if (www.error == null)
        {
            // The sprite covers the whole texture with a bottom-left pivot.
            allExitImagesAndlinks.Add(new exitImageDetails(Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0)), linkto));
            
			Debug.Log("all Images in exitimages=" + allExitImagesAndlinks.Count+" linkto="+linkto);
        }
        else
        {
            Debug.Log("Not Loaded.." + imageUrl+" reson="+www.error);
        }
        // The request is disposed whether or not it failed.
        www.Dispose();
    }

    #endregion

    public void goto1(){
        Debug.Log("linkto1"+   linktoExit1);
        // Links of two characters or fewer, including the empty link of an unfilled slot, open
        // nothing.
        if (linktoExit1.Length > 2) {
            GameConfigs2018.openURL(linktoExit1);
        }
    }

    public void goto2()
    {
        Debug.Log("linkto2"+   linktoExit2);
		if (linktoExit2.Length > 2) {
			GameConfigs2018.openURL (linktoExit2);
		}
    }

}


/// <summary>
/// Pairs a downloaded sprite with the link it opens.
/// </summary>
public class exitImageDetails
{
    public Sprite myImg;
    public string myLink;
    public exitImageDetails(Sprite img, string link)
    {
        myImg = img;
        myLink = link;
    }
}
