/*
 * Holds only a static reference to the scene instance, set in Start.
 */
using UnityEngine;
using Prime31;

public class Zenritro_InApps_IOSManager : MonoBehaviour
{
    public static Zenritro_InApps_IOSManager mee;


    void Start()
    {
        mee = this;
    }
}
