/*
 * Plays the attached AudioSource and, once a second, turns the mean absolute value of its latest
 * 256 output samples, scaled by sensitivity, into loudness.
 */
using UnityEngine;
using System.Collections.Generic;

public class Audiosensitivity : MonoBehaviour {
	public float sensitivity = 100;
	public float loudness = 0;
	private AudioSource _audio;
	public List<float> Timervalues;
	
	void Awake(){
		_audio = GetComponent<AudioSource>();
	}
	
	// Use this for initialization
	void Start () {
        _audio.Play();
	    InvokeRepeating("UpdateNow",0f,1f);
    }
	
	void UpdateNow () {
		loudness = GetAveragedVolume () * sensitivity;
		if(loudness>1f){
		}
	}	

	private float GetAveragedVolume(){
		float[] data = new float[256];
		float a = 0;
        _audio.GetOutputData(data, 0);
		foreach(float s in data){
			a+=Mathf.Abs(s);
		}
		// Mean of 256 magnitudes; e.g. samples all at plus or minus 0.01 give 0.01, which at
		// sensitivity 100 yields loudness 1.
		return a/256;
	}

	 void CheckTimervalues (){
		if (loudness > 1.25f) {
			Timervalues.Add (1);
		} else {
			Timervalues.Add (2);
		}
	}
}
