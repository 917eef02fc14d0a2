/*
 * PlaySound plays every clip whose name matches, through the object's AudioSource; no match plays
 * nothing.
 */
using UnityEngine;
using Rooster;

public class SoundManager : SingletonGame<SoundManager>
{
    public AudioClip[] clips;

    public void PlaySound(string clipName)
    {
        foreach (var clip in clips)
        {
            if (clip.name == clipName)
                GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
