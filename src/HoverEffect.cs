/*
 * Swaps this object's material texture to HoverTexture while the mouse is over its collider, and
 * back to NormalTexxture on exit.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[DisallowMultipleComponent]
public class HoverEffect : MonoBehaviour
{
	public Texture NormalTexxture,HoverTexture;

	private void OnMouseOver()
	{
		if(HoverTexture){
			GetComponent<Renderer>().material.mainTexture= HoverTexture;
		}
		
	}
	private void OnMouseExit()
	{
		if(NormalTexxture){
			GetComponent<Renderer>().material.mainTexture= NormalTexxture;
		}
	
	}

}
