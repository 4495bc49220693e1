/*
 * Forwards each OnGUI call to the Reporter component fetched from this GameObject in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {
	private Reporter reporter;

	public ReporterGUI()
	{
	}

	private void Awake ()
	{
		reporter = gameObject.GetComponent<Reporter>();
	}

	private void OnGUI ()
	{
		reporter.OnGUIDraw();
	}
}
