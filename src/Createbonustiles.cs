/*
 * Builds a pool of 20 tiles under Tileparent, stacking each above the previous one in one of four
 * random columns, then scrolls the parent down while isStartnow is set. Vertical gaps come from
 * half the heights of consecutive size entries, tracked through pos, Previousrandomvalue and
 * Randomnum, which Awake, CreateTiles and PoolTilesnow share. CheckLeasttile, called from each
 * tile on press, advances Indexvalue to the next tile and makes it clickable; Resetbonustiles
 * rewinds everything and re-lays the same 20 tiles.
 */
using UnityEngine;
using System.Collections.Generic;

public class Createbonustiles : MonoBehaviour 
{
	public GameObject Tiletocrate;
	public GameObject Tileparent;

    private int Randomnum;
    private int Ypos;
    private Vector3 pos;

    public List<GameObject> _Alltiles;
    int[] Tilescalevalues = { 320, 640, 960, 1280 };
    int[] Xposvalues = { -270, -90, 90, 270 };
    float OffsetYvalue;
    int Previousrandomvalue = -1;
    int PreviousrandomnumXvalue=-1;
    Vector3 Initialpos;
    public float Speed = 500;
    Vector3 Leastpos;

    public float Leasttilepos;
    public bool isStartnow;

    void Awake()
	{
        Initialpos = Tileparent.transform.position;

		for(int i=0;i<20;i++)
		{
            GameObject obj = Instantiate(Tiletocrate);
			obj.transform.localScale=Vector3.one;
			obj.transform.SetParent(Tileparent.transform, false);
            _Alltiles.Add(obj);
			obj.name="Tile "+i;
			obj.SetActive (true);
			// A negative previous index marks the first tile, which gets no vertical offset and
			// seeds the starting column.
			if(Previousrandomvalue<0)
			{
                Previousrandomvalue = Randomnum;   //This value need set randomly for the initial
                PreviousrandomnumXvalue = Random.Range(0, Xposvalues.Length);
            }
			else
			{
			   // The gap is half of each neighbour's height; e.g. indices 0 and 1 give 160 + 320 =
			   // 480.
			   OffsetYvalue=Tilescalevalues[Previousrandomvalue]/2+Tilescalevalues[ Randomnum]/2;
                 Previousrandomvalue = Randomnum;
            }

            pos.x = Xposvalues[Getrandomnumber(PreviousrandomnumXvalue)];
            pos.y += OffsetYvalue;
			obj.transform.localPosition=pos;

        }
    }
    int Number;
    /// <summary>
    /// Picks a column index, stores it as the new previous column, and returns it.
    /// </summary>
    int Getrandomnumber(int num)
    {
        Number = Random.Range(0, Xposvalues.Length);
        if (num == Number)
        {
            Getrandomnumber(Number);
        }
        PreviousrandomnumXvalue = Number;
        return Number;
    }

    int Indexvalue;
    GameObject Tempobj;
    public void CheckLeasttile(int Number)
    {
        // Incrementing before the lookup means the first call after a reset targets tile 1; the
        // list must hold a tile at each new index.
        Indexvalue++;
        Tempobj = _Alltiles[Indexvalue];

        Leasttilepos=Tilescalevalues[_Alltiles[Indexvalue].GetComponent<Bonustilebehaviour>().Indexvalue] / 2;

        if (Tempobj.GetComponent<UnityEngine.UI.Image>())
        {
            Tempobj.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
        }
    }

    void PoolTilesnow() 
	{
        GameObject Objtween = null;
        // Only the first inactive tile is taken, since later matches are ignored once Objtween is
        // set.
        for (int n = 0; n < _Alltiles.Count; n++)
        {
            if (Objtween == null)
            {
                if (!_Alltiles[n].activeSelf)
                {
                    Objtween = _Alltiles[n];
                }
            }
        }

        if (Objtween == null)
        {
            return;
        }

        // The tile is appended again, so the list keeps a second reference to it.
        _Alltiles.Add(Objtween);
        Objtween.transform.parent =Tileparent.transform;
        Objtween.transform.localScale = Vector3.one;
        Objtween.SetActive(true);
        OffsetYvalue = Tilescalevalues[Previousrandomvalue] / 2 + Tilescalevalues[Randomnum] / 2;
        Previousrandomvalue = Randomnum;
        pos.x = Xposvalues[Getrandomnumber(PreviousrandomnumXvalue)];
        pos.y += OffsetYvalue;
        Objtween.transform.localPosition = pos;
    }

    public void Resetbonustiles()
    {
        Tileparent.transform.position = Initialpos;
        // Resetting to -1 with a zero offset makes the first re-laid tile sit exactly at y 1280.
        Previousrandomvalue = -1;
        OffsetYvalue = 0;
        for (int i = 0; i < _Alltiles.Count; i++)
        {
            _Alltiles[i].SetActive(false);
        }

        pos = Vector3.zero;
        pos.y = 1280;
		CreateTiles ();

        Indexvalue = 0;
    }

    GameObject obj;
	void CreateTiles ()
	{
		// Reuses the first 20 pooled tiles, so the list must already hold at least that many.
		for(int i=0;i<20;i++)
		{
			obj = _Alltiles[i].gameObject;
			obj.transform.localScale=Vector3.one;
			obj.transform.parent=Tileparent.transform;
			if(!_Alltiles.Contains(obj))_Alltiles.Add(obj);
			obj.name="Tile "+i;
			obj.SetActive (true);
			if(Previousrandomvalue<0)
			{
				Previousrandomvalue = Randomnum;   //This value need set randomly for the initial
				PreviousrandomnumXvalue = Random.Range(0, Xposvalues.Length);
			}
			else
			{
				OffsetYvalue=Tilescalevalues[Previousrandomvalue]/2+Tilescalevalues[ Randomnum]/2;
				Previousrandomvalue = Randomnum;
			}
			
			pos.x = Xposvalues[Getrandomnumber(PreviousrandomnumXvalue)];
			pos.y += OffsetYvalue;
			obj.transform.localPosition=pos;
			
		}
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Resetbonustiles();
        }

        if (isStartnow)
        {
            Tileparent.transform.Translate(Vector3.down * Speed * Time.deltaTime);
        }

        if (Tempobj)
        {
            Leastpos = Tempobj.transform.position;
            
            if (Leastpos.y < Leasttilepos)
            {
            }
        }
    }
}
