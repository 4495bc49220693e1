/*
 * Builds the song list UI from an XML catalogue cached in PlayerPrefs, seeded from a bundled
 * resource on first run. Awake parses the cached copy and creates or updates one entry per child
 * element; Start fetches a newer catalogue once per process, caches it, rebuilds the list and asks
 * SongsServerUpdates to fetch song data up to the unlocked count. Entries live in the static
 * allSongsUI dictionary keyed by element name, so a rebuild updates existing UI objects in place,
 * while allSongsUIKeys keeps XML order for positional lookup. Per-song JSON is downloaded when an
 * entry reports its data version is out of date.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class SoundsPage : MonoBehaviour {
	/// <summary>
	/// Static, so it outlives this component and the catalogue fetch runs only on the first Start
	/// in the process.
	/// </summary>
	private static bool alreadyLoaded = false;
	public static string s3link=string.Empty;
	public Transform _soundsPage;
	public Transform _unlockallbtn;
	public Transform _unlockallpopup;
	public static string allsongslistxml = "https://s3.amazonaws.com/lanriren/piano/allsongslist500.xml";
	public static bool isClicked = false;
	public static SoundsPage mee;
	public static XmlDocument allSongsXML = new XmlDocument();

	public static PellatoSongDataUI currentPlayingSongUI = null;
	public static string[] shareToUnlockInThis=new string[]{};
	public static Dictionary<string, PellatoSongDataUI> allSongsUI=new Dictionary<string, PellatoSongDataUI>();
	public Text _Unlocktext;
	public Canvas _Thiscanvas;
	public List<GameObject> _Allsongslist;
	public Transform songsParent;
	public GameObject songOriginalui;
	/// <summary>
	/// Entry i holds the element name of the i-th child of the catalogue root; reallocated on every
	/// rebuild.
	/// </summary>
	public static string[] allSongsUIKeys;
	public static int Totalnoofsongs;
	void Awake()
	{
		mee=this;
		// On first run the bundled catalogue is cached, so later launches parse whichever copy was
		// last stored, including a downloaded one.
		if(!PlayerPrefs.HasKey("allsongslistxml500"))
		{
			TextAsset xmlFile = Resources.Load<TextAsset>("allsongslist500");
			PlayerPrefs.SetString("allsongslistxml500", xmlFile.text);
		}

		allSongsXML.LoadXml(PlayerPrefs.GetString("allsongslistxml500"));

		loadXMLAndCreateList();
	}
	void Start()
	{
		if(!alreadyLoaded){
			if(ZenritroGameAudioSource.ISEditorMode)
				allsongslistxml = "file:///"+Application.persistentDataPath+"/allsongslist500.xml";
			// The coroutine is hosted on the audio source object, so it does not depend on this
			// page staying active; setmeDeactive can switch this page off.
			ZenritroGameAudioSource.mee.StartCoroutine(getAllSongsList());
		}
		alreadyLoaded = true;
		_unlockallpopup.gameObject.SetActive(false);

		Zenritro_Utils2018.checkInternetReachble();
	}

	public void OpenPage()
	{
		// Cancels a deactivation still pending from a ClosePage within the last second, which
		// would otherwise hide the page just after it opens.
		CancelInvoke("setmeDeactive");
		this.gameObject.SetActive(true);
		iTween.MoveTo(this.transform.gameObject, iTween.Hash("x",0,"time",1,"islocal",true));
		isClicked = false;
		if(MenuPage.me)
			_Thiscanvas.worldCamera = MenuPage.me.UIcam;
		CheckAllLevelStatus();
	}

	public void ClosePage(int  xValue , float tValue)
	{
		iTween.MoveTo(this.transform.gameObject, iTween.Hash("x",xValue,"time",tValue,"islocal",true));
		// Deactivation waits a fixed second whatever tValue is.
		Invoke("setmeDeactive",1f);
	}
	void setmeDeactive()
	{
		this.gameObject.SetActive(false);
	}
	IEnumerator getAllSongsList()
	{
		WWW tempw = new WWW(allsongslistxml);
		yield return tempw;

		// On success the downloaded catalogue replaces the cache and the list is rebuilt before
		// downloads start; outside editor mode a failure still starts downloads from the cached
		// list, while in editor mode it only shows a toast.
		if(tempw.error==null && !string.IsNullOrEmpty(tempw.text))
		{
			allSongsXML.LoadXml(tempw.text);
			PlayerPrefs.SetString("allsongslistxml500", tempw.text);
			loadXMLAndCreateList();
			Debug.Log("got allsongslist500="+tempw.text);
			DownLoadSongsDataTillHere(PlayerPrefs.GetInt(MenuPage.Totallevelsunlocked));

		}else if(!ZenritroGameAudioSource.ISEditorMode){
			Zenritro_Utils2018.jarToast("Piano:NetworkError, local songs..!!" , false , false);
			DownLoadSongsDataTillHere(PlayerPrefs.GetInt(MenuPage.Totallevelsunlocked));
		}else{
			Zenritro_Utils2018.jarToast("allsongslist500.xml missing in="+SongsServerUpdates.persistentDP , false , false);
		}
	}


	void loadXMLAndCreateList()
	{
		XmlNode fileNode = allSongsXML.SelectSingleNode("songslist");

		// The root's path attribute is the base that downloadJson prefixes to each song id.
		s3link=fileNode.Attributes.GetNamedItem("path").Value;
		// The optional stounlock attribute is split on commas, e.g. "a,b" gives two ids; when
		// absent or empty the array is reset so a previous load's list is not kept.
		if(fileNode.Attributes.GetNamedItem("stounlock")!=null && !string.IsNullOrEmpty(fileNode.Attributes.GetNamedItem("stounlock").Value)){
			shareToUnlockInThis = fileNode.Attributes.GetNamedItem("stounlock").Value.Split(new char[]{','});
		}else{
			shareToUnlockInThis=new string[]{};
		}

		Debug.Log("s3link="+s3link);
		int songsCount = fileNode.ChildNodes.Count;
		Debug.Log("xml data songs count="+songsCount);

		allSongsUIKeys = new string[songsCount];

		for(int i=0; i<songsCount;i++)
		{
			XmlNode songSubNode = fileNode.ChildNodes[i];
			string svid = songSubNode.Name;

			string sv = songSubNode.Attributes.GetNamedItem("sv").Value;
			string dv = songSubNode.Attributes.GetNamedItem("dv").Value;
			PellatoSongDataUI _tempPellatoSongDataUI;
			// A known id reuses its UI object; a new id clones the template under songsParent and
			// is added to both the dictionary and _Allsongslist.
			if(allSongsUI.ContainsKey(svid)){
				_tempPellatoSongDataUI = allSongsUI[svid];
				allSongsUIKeys[i]=svid;
			}else{
				GameObject tempOBJ  = GameObject.Instantiate(songOriginalui,songsParent);
				tempOBJ.SetActive(true);
				_tempPellatoSongDataUI=tempOBJ.GetComponent<PellatoSongDataUI>();
				allSongsUI.Add(svid,_tempPellatoSongDataUI);
				allSongsUIKeys[i]=svid;
				_Allsongslist.Add(tempOBJ);
			}
			// Sibling order follows XML order and level numbers are 1-based, so the third element
			// becomes level 3.
			_tempPellatoSongDataUI.gameObject.transform.SetSiblingIndex(i);
			_tempPellatoSongDataUI.Currentlevelnumber=i+1;
			_tempPellatoSongDataUI.displayName = songSubNode.Attributes.GetNamedItem("dname").Value;
			_tempPellatoSongDataUI.setMyLoops(songSubNode.Attributes.GetNamedItem("lps").Value);
			_tempPellatoSongDataUI.initData(svid, sv, dv);
			_tempPellatoSongDataUI.chckShareToUnlock();

			// For the first song only, a cached JSON is seeded from a Resources asset named by its
			// id when none is stored yet.
			if(i==0){
				if(sv=="1")
					_tempPellatoSongDataUI.doneSVUpdate();
				if(!PlayerPrefs.HasKey(svid+"_json")){
					TextAsset jsonFile = Resources.Load(svid,typeof(TextAsset)) as TextAsset;
					if(jsonFile!=null && !string.IsNullOrEmpty(jsonFile.text)){
						PlayerPrefs.SetString(svid+"_json", jsonFile.text);
					}else{
						Zenritro_Utils2018.jarToast("First song data missing..!" , false , false);
					}
				}
			}
			// In editor mode both versions are marked done, so dvCheckNeedUP below is evaluated
			// after both flags are set.
			if(ZenritroGameAudioSource.ISEditorMode){
				_tempPellatoSongDataUI.doneDVUpdate();
				_tempPellatoSongDataUI.doneSVUpdate();
			}
			if(_tempPellatoSongDataUI.dvCheckNeedUP())
				StartCoroutine(downloadJson(svid));
			
			_tempPellatoSongDataUI.isAllUpdated();
		}
		// Lock states are refreshed after every entry has been built or updated.
		if(MenuPage.me!=null){
			MenuPage.me.doCheckFirstSong();
		}
		CheckAllLevelStatus();
	}


	//download next songs data
	public static void DownLoadSongsDataTillHere(int tillToHere)
	{
		// When idle, the target is clamped to the song count (600 requested with 500 keys gives
		// 500), the counter restarts at 0 and downloading begins from the first song.
		if(!SongsServerUpdates.webClient.IsBusy){
			if(tillToHere>allSongsUIKeys.Length)
				tillToHere=allSongsUIKeys.Length;
			
			SongsServerUpdates.downLoadTillHere=tillToHere;
			Debug.LogError("downLoadTillHere="+SongsServerUpdates.downLoadTillHere);
			SongsServerUpdates.counterForDownload=0;
			SongsServerUpdates.updateLocalSongFromServer(SoundsPage.allSongsUI[SoundsPage.allSongsUIKeys[0]]);
		}else{
			Debug.LogError("something already downloading..!");
			// Example of the busy path: counter 7 with target 5 becomes 3, while counter 2 stays
			// 2.
			if(tillToHere>allSongsUIKeys.Length)
				tillToHere=allSongsUIKeys.Length;
			
			SongsServerUpdates.downLoadTillHere=tillToHere;
			// While busy, the running download is left alone; the counter only moves back to a lower target.
			SongsServerUpdates.counterForDownload=Mathf.Min(SongsServerUpdates.counterForDownload,tillToHere-2);
		}
	}
	IEnumerator downloadJson(string _songID)
	{
		// s3link is concatenated directly, so the base path supplies any separator before the id.
		WWW json = new WWW (s3link+_songID+".json");
		yield return json;
		// On success the JSON is cached under the id plus "_json" and the entry re-checks its
		// state; on failure only an error is logged.
		if(json.error==null && !string.IsNullOrEmpty(json.text))
		{
			PlayerPrefs.SetString(_songID+"_json", json.text);
			Debug.Log("UpdatedJson="+_songID);
			getMySongUIOfThis(_songID).doneDVUpdate();

			getMySongUIOfThis(_songID).isAllUpdated();
		}else{
			Debug.LogError("jsonloadingerror="+s3link+_songID);
		}
	}

	public static PellatoSongDataUI getMySongUIOfThis(string songID)
	{
		if(allSongsUI.ContainsKey(songID))
			return allSongsUI[songID];
		else
			return null;
	}
	/// <summary>
	/// Position is checked against the dictionary size, and the key at that position in XML order
	/// selects the entry.
	/// </summary>
	public static PellatoSongDataUI getMySongUIOfThis(int songPosAt)
	{
		if(allSongsUI.Count>0 && allSongsUI.Count>songPosAt)
			return allSongsUI[allSongsUIKeys[songPosAt]];
		else
			return null;
	}
	/// <summary>
	/// Refreshes lock state and stars for each listed song, then the unlock-all button, then the
	/// discount label priced from the fourth in-app id's stored string, defaulting to "BUY".
	/// </summary>
	public void CheckAllLevelStatus()
	{
		if(_Allsongslist.Count <= 0){
			return;
		}
		Totalnoofsongs = _Allsongslist.Count;
		for (int i = 0; i < _Allsongslist.Count; i++) 
		{
			if(_Allsongslist[i].GetComponent<PellatoSongDataUI>())
			{
				_Allsongslist[i].GetComponent<PellatoSongDataUI>().CheckLockStatus();
				_Allsongslist[i].GetComponent<PellatoSongDataUI>().updateMyStarsAndScore();
			}

		}
		if(_unlockallbtn){
			if(_unlockallbtn.GetComponent<Unlockallsongs>())
			{
				_unlockallbtn.GetComponent<Unlockallsongs>().CheckUnlockallNow();

			}

		}
		if(GameConfigs2018.mee)
		{
			_Unlocktext.text = "SPECIAL DISCOUNT PACK ONLY FOR "+PlayerPrefs.GetString(GameConfigs2018.mee.inappIds_All[3],"BUY");
		}
	}
	/// <summary>
	/// Marks every song unlocked using the count from the last CheckAllLevelStatus, then requests
	/// data for all of them.
	/// </summary>
	public static void Unlockallsongs()
	{
		PlayerPrefs.SetInt(MenuPage.Totallevelsunlocked,Totalnoofsongs);
		DownLoadSongsDataTillHere(SoundsPage.allSongsUI.Count);
	}

	public void Closeunlockallpopup()
	{
		_unlockallpopup.gameObject.SetActive(false);
	}

	public void Homeclicked()
	{
		if(MenuPage.me)
			MenuPage.me.HomeBtn();
	}
}
