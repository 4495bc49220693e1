/*
 * A pressed UI tile fades to a quarter alpha, moves the shared Createbonustiles pointer on to the
 * next tile, and resets itself three seconds later by hiding and restoring its colour. Tiles with
 * a nonzero Indexvalue and an overlay image also drain that overlay's fill while the pointer stays
 * down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Bonustilebehaviour : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    public int Indexvalue;
    public Createbonustiles _Createbonustiles;
    public bool IsDisabled;
    public UnityEngine.UI.Image _Thisimg;
    public UnityEngine.UI.Image Overlapimage;
    public Color Col;
    public bool Isdragging;
    public float speed=1f;


    void Start()
    {
        if (GetComponent<UnityEngine.UI.Image>())
        {
            _Thisimg = GetComponent<UnityEngine.UI.Image>();
            Col = _Thisimg.color;
        }
    }

    public void DisableTilenow()
    { }


    public virtual void OnPointerDown(PointerEventData ped)
    {
        if (IsDisabled)
        {
            return;
        }
        IsDisabled = true;
        Col.a = 0.25f;
        _Thisimg.color = Col;
        _Createbonustiles.CheckLeasttile(0);

        // Cancelling first leaves a single pending reset per tile.
        CancelInvoke("Disableit");
        Invoke("Disableit", 3f);

        if (Indexvalue > 0&&Overlapimage)
        {
            Isdragging = true;
        }
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        if (Indexvalue > 0&&Overlapimage)
        {
            Isdragging = false;
        }
    }

    void Update()
    {
        if (Isdragging)
        {
            // Drains speed units of fill per second; at speed 1 a full overlay empties after one
            // second of holding.
            Overlapimage.fillAmount-=speed*Time.deltaTime;   
        }
    }

    public void ResetTilevalues()
    {
        IsDisabled = false;
        Col.a = 1;
        _Thisimg.color = Col;
        gameObject.SetActive(false);
        Isdragging = false;
		if(Overlapimage){
		Overlapimage.fillAmount=1;
		}
    }

    void Disableit()
    {
        ResetTilevalues();
    }
}
