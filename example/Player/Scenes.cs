using UnityEngine.SceneManagement;

// The build scenes, in build order.
public static class Scenes
{
	public static void Register ()
	{
		SceneManager.AddBuildScene ("MenuPage", MenuScene.Build);
		SceneManager.AddBuildScene ("Level 1", LevelScene.Build);
		SceneManager.AddBuildScene ("Others", OtherScene.Build);
	}
}
