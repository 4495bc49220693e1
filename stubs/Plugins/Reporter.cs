// Stand-in for the in-game log viewer plug-in (Reporter): never shown, draws nothing here.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public static Reporter mee;
    public bool show;

    void Awake() { mee = this; }

    public void OnGUIDraw() { }
}
