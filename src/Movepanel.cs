/*
 * Slides the object down Speed units every frame, so its speed depends on the frame rate.
 */
using UnityEngine;

public class Movepanel : MonoBehaviour {
	public Vector3 pos;
	public float Speed=30f;

	void Start () {
        
    }
	
	void Update ()
    {
	    pos= transform.localPosition;
	    pos.y-=Speed;
	    transform.localPosition=pos;
	}
}
