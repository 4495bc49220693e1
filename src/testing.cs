/*
 * On start, child1 is moved to the first sibling slot, which UI ordering draws before its
 * siblings. playSong restarts myAudio from the beginning.
 */
using UnityEngine;
using System.Net;
using System.Diagnostics;
using System.Threading;

public class testing : MonoBehaviour {
	public const string serverPath = "http://cdn.example/piano/";
	static System.Net.WebClient webClient = new System.Net.WebClient();
	static Thread thread;
	static System.Diagnostics.Stopwatch sw;

	static int downloadData;
	static string DownLoadSpeed;

	public AudioSource myAudio;
	public RectTransform myrect;

	public GameObject child1;
	public GameObject child2;


	protected int initialContainerPosition = -150;
	protected Vector3 forTileMovement = Vector3.zero;
	float lerptime = 0.1f;
	protected Vector3 forRedlineVector = Vector3.zero;


	void Start () {
		
		child1.transform.SetSiblingIndex (0);

	}
	public void playSong(){
		myAudio.time = 0;
		myAudio.Play ();

		// This frame-rate cap applies to the whole application, not just this object.
		Application.targetFrameRate = 30;

	}



	void Update(){
		
	}
}
