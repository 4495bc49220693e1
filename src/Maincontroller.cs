using UnityEngine;


public class Maincontroller : MonoBehaviour
{
    public Usermodel[] Userdata;
    public GameObject _Mainstripobj, _Parentobj;
    public Sprite Dummysprite;
	// Use this for initialization
	void Start ()
    {
        // Builds ten demo users that all share Dummysprite, then spawns one strip per user under
        // _Parentobj.
        Userdata = new Usermodel[10];
        for (int i = 0; i < Userdata.Length; i++)
        {
            Userdata[i] = new Usermodel();
            Userdata[i].Name = "User " + i;
            Userdata[i].Mypic = Dummysprite;
        }

        for (int i = 0; i < Userdata.Length; i++)
        {
            GameObject Go = GameObject.Instantiate(_Mainstripobj);
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = Vector3.zero;
            // Parented keeping the local pose, so the zero position and unit scale set above stay local.
            Go.transform.SetParent(_Parentobj.transform, false);
            // _Mainstripobj must carry Mainstripdetails, otherwise this line throws.
            Go.GetComponent<Mainstripdetails>().Setdata(Userdata[i]);
            Go.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
