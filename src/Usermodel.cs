/*
 * Plain data holder pairing a name, a picture sprite and a description, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Usermodel
{
	public string Name;
	public Sprite Mypic;
	public string Description;
}
