/*
 * Hides its object Deactivatetime seconds after every enable, restarting the countdown each time.
 */
using UnityEngine;

public class Disableit : MonoBehaviour {

	public float Deactivatetime=0.25f;
	
	void OnEnable () {
		CancelInvoke ("Disableitnow");
		Invoke ("Disableitnow", Deactivatetime);
	}

	void Disableitnow(){
		this.gameObject.SetActive (false);
	}
}
