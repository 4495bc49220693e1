/*
 * Keeps the object with this component alive across scene loads.
 */
using DG.Tweening;
using UnityEngine;

public class DontDistroyThis : MonoBehaviour
{
    void Awake ()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
