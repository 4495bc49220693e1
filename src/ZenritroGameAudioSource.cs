/*
 * Keeps one persistent set of AudioSources for music, effects and the song being played, reached
 * through the static mee. A second instance made by a later scene destroys itself, so the first
 * one stays in use. The static play methods need mee to be set. Music and claps fade in over two
 * seconds with DOTween, and stopping the music fades it out before calling Stop.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZenritroGameAudioSource : MonoBehaviour
{
    public AudioSource dingSound,clapsSound,bgsound, buttonSound;
    public AudioSource mySource;
    public int initialContainerPosition = 150;
    public bool useSoundLoops = true;
    public static bool ISEditorMode = false, testing = false;
    public static ZenritroGameAudioSource mee=null;
    void Awake()
    {
        if (mee != null && mee != this)
        {
            Zenritro_Utils2018.jarToast("Duplicate Sounds####");
            Destroy(gameObject);
            return;
        }
        mee = this;
        DontDestroyOnLoad(this.gameObject);
        // Every instance that becomes mee resets both static flags to false.
        ISEditorMode = false;
        testing = false;
    }//end aaw


    static IEnumerator loadSound(string songNameWithExtension)
    {
        string testString = SongsServerUpdates.getFilePathOfThis(songNameWithExtension);
        Debug.Log("testString" + testString);
        WWW www = new WWW(testString);
        yield return www;
        Debug.Log("Downloaded=" + www.audioClip.length);
        Debug.Log("Downloaded=" + www.GetAudioClip(false, false, AudioType.OGGVORBIS).length);
    }

    public static void playShockSound()
    {
        mee.dingSound.time = 0;
        mee.dingSound.Play();
    }

    public static void playClaps()
    {
        Debug.Log("Clapping..!");
        // Claps, music and button clicks start 0.1 seconds into their clips; the ding starts at
        // zero.
        mee.clapsSound.time = 0.1f;
        mee.clapsSound.Play();
        mee.clapsSound.DOFade(1, 2).onComplete += () =>
        {
        };
    }

    public static void playBGSound()
    {
        // A fade-out still under way would stop the music it started again.
        mee.bgsound.DOKill();
        mee.bgsound.time = 0.1f;
        mee.bgsound.Play();
        mee.bgsound.loop = true;
        mee.bgsound.DOFade(1, 2).onComplete += () =>
        {
        };

    }
    public static void stopBGSound()
    {
        // Stop is called only when the two-second fade reaches zero.
        mee.bgsound.DOFade(0, 2).onComplete += () =>
        {
            mee.bgsound.Stop();
        };


    }
    public static void playClickSound()
    {
        mee.buttonSound.time = 0.1f;
        mee.buttonSound.Play();
    }
}
