using UnityEngine;

public class CdRotation : MonoBehaviour {
	float degree;
	float angle;
	public GameObject cdObject;
	void Start () {
	}

	// Update is called once per frame
	void Update () {

		transform.Rotate(new Vector3(0, 0, 2));
	}
}
