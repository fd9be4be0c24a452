// Stand-in for the audio plug-in's SoundManager: no sound is played; the clip's name is printed.
using UnityEngine;

public static class SoundManager
{
    public static void PlaySFX(AudioClip clip)
    {
        Debug.Log("Sound: " + clip.name);
    }
}
