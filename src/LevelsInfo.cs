using UnityEngine;

/// <summary>
/// Holds no state or logic; Start and Update are both empty.
/// </summary>
public class LevelsInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
