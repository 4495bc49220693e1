/*
 * Plays the bundled splash movie full screen on a black background, with playback controls hidden.
 */
using UnityEngine;

public class MovieSplashZenritro : MonoBehaviour
{

	void Awake()
	{

	}
    // Use this for initialization
    void Start()
    {
		Handheld.PlayFullScreenMovie("Millionanimation.mp4", Color.black, FullScreenMovieControlMode.Hidden);

    }
}
