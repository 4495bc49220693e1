using UnityEngine;
using UnityEngine.UI;

public class Mainstripdetails : MonoBehaviour
{
    public Image Profilepicimg;
    public Text Profilename;
    public Toggle Togglesbtn;
    
    /// <summary>
    /// Copies picture and name from Um; a null Um throws.
    /// </summary>
    public void Setdata(Usermodel Um)
    {
        Profilepicimg.sprite = Um.Mypic;
        Profilename.text = Um.Name;

    }
    /// <summary>
    /// Only logs the toggle state; nothing is stored.
    /// </summary>
    public void Togglestatus()
    {
        Debug.Log("Toggle "+ Togglesbtn.isOn);
    }
	// Use this for initialization
	void OnEnable ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
