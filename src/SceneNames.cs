/*
 * Scene name constants; GAMEPLAY and MAINSCENE both name the same scene.
 */
using UnityEngine;

public class SceneNames: MonoBehaviour
{
	public const string MENU = "Menu";
	public const string LEVELSELECTION = "LevelSelection";
	public const string GAMEPLAY = "Level 1";
	public const string MAINSCENE = "Level 1";
}
