/*
 * Moves the object steadily toward negative z: physics steps set a target, and each frame eases
 * toward it.
 */
using UnityEngine;

public class Renlatia3DSet : MonoBehaviour
{
	public static Transform currentEndPoint;
	public theme[] themes;
	public  static theme availbleTheme;
	
	private Vector3 pos;
	public float speed = 15;
	void Start ()
	{
		
	}
	
	void FixedUpdate ()
	{
		pos = transform.position;
		pos.z-= speed;
	}
	private void LateUpdate()
		{
		// The target sits speed units behind, so at deltaTime 0.02 the step is 15 × 0.002 = 0.03
		// units per frame.
		transform.position = Vector3.Lerp(transform.position,  pos, 0.1f*Time.deltaTime);
		}

}
