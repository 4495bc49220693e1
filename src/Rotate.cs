/*
 * Tweens the Z angle linearly down by 360 degrees over 15 seconds, applying each value through
 * RotateAmount.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	Vector3 angle;
	// Use this for initialization
	void Start () {
		angle = transform.eulerAngles;

		iTween.ValueTo(gameObject,iTween.Hash("from",angle.z,"to",angle.z-360f,"time",15,"easetype",iTween.EaseType.linear,"onupdate","RotateAmount"));
		}


	void RotateAmount(float currentVal){
		angle.z=currentVal;
		transform.eulerAngles=angle;
		}
}
