/*
 * Merges the meshes of this object and its children into one new mesh on this object's filter when
 * Start runs, hiding every source object.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class Meshcombine: MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        MeshFilter[] Meshfilter = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] CombineArray = new CombineInstance[Meshfilter.Length];
        for (int i = 0; i < Meshfilter.Length; i++) 
        {
            CombineArray[i].mesh = Meshfilter[i].sharedMesh; 
           
            // Each child's world matrix places its vertices, and the result is then drawn in this
            // object's local space.
            CombineArray[i].transform = Meshfilter[i].transform.localToWorldMatrix;
            Meshfilter[i].gameObject.SetActive(false); 
        }
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(CombineArray);
        // GetComponentsInChildren includes this object's own filter, so the loop deactivates it
        // too; this line shows it again.
        transform.gameObject.SetActive(true); 
	
	}
}
