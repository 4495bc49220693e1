using UnityEngine;
using System.Collections;

public class RenlatiaScreenShotShare : MonoBehaviour {

    string screenShotURL = "http://screenshots.example/renlatia/saveimage/imagesave.php";
    public string DynamicUponLinkForSharing = string.Empty;
    void Start2()
    {
        Debug.Log(screenShotURL);

    }
    IEnumerator Start()
    {
        DynamicUponLinkForSharing = "http://share.example/emoji/forAllLevels.php?imgid=" + SystemInfo.deviceUniqueIdentifier + "&msg=hello+i+got&name=EmojiIO";
        Debug.Log("link=-" + DynamicUponLinkForSharing);
        StartCoroutine(UploadPNG());

        yield return null;
    }

    IEnumerator UploadPNG()
    {
        // We should only read the screen buffer after rendering is complete
        Debug.Log("Upload started..");
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGB24 format
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // Encode texture into PNG
        byte[] bytes = tex.EncodeToPNG();
        Destroy(tex);

        // Create a Web Form
        WWWForm form = new WWWForm();
        form.AddField("frameCount", Time.frameCount.ToString());
        form.AddBinaryData("file", bytes, SystemInfo.deviceUniqueIdentifier + ".png", "image/png");

        // Upload to a cgi script
        WWW w = new WWW(screenShotURL, form);
        yield return w;
        if (w.error != null)
        {
            Debug.Log(w.error);
            screenShotURL = string.Empty;
        }
        else
        {
            Debug.Log("Image Uploaded!");
        }
    }
    /// <summary>
    /// delete screen shot
    /// </summary>
    public void deleteScreenShot()
    {
        StartCoroutine(deletePic());
    }
    IEnumerator deletePic()
    {
        WWW w = new WWW("http://screenshots.example/renlatia/saveimage/imageremove.php?idd=" + SystemInfo.deviceUniqueIdentifier);
        yield return w;
        if (w.error != null)
        {
            Debug.Log("image Not deleted.." + w.error);
        }
        else
        {
            Debug.Log("Image Deleted.!");
        }
    }
}
