/*
 * On each press, shows the first inactive pooled object under the pointer; when all are active,
 * the press is ignored.
 */
using UnityEngine;

public class Touchparticlehandler : MonoBehaviour
{
	public GameObject[] Particlehandler;

	public Camera Cam;

	private void Start()
	{
	}

	private void LateUpdate()
	{
		if (Input.GetMouseButtonDown (0)) {
			for (int i = 0; i < Particlehandler.Length; i++) {
				if (!Particlehandler [i].activeSelf) {
					Particlehandler[i].SetActive(true);
					Particlehandler [i].transform.position = Cam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 5f));
					// Only one object is used per press.
					break;
				}
			}
		}
	}
}
