using UnityEngine;

public class ButtonAnimation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void ButtonClick()
    {
        // Shrinks to 70% over 0.1 s; ButtonZoomOut restores full size 0.2 s after the click.
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "z", 0.7f, "time", 0.1f));
        Invoke("ButtonZoomOut", 0.2f);

    }

    public void ButtonZoomOut()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.1f));
    }


    // Update is called once per frame
    void Update()
    {

    }
}
