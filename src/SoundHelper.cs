/*
 * The constructor records the instance in Self. PlayOneShot starts a coroutine that counts the
 * delay down by frame time, then plays the clip loaded by name on this object's AudioSource.
 */
using System.Collections;
using UnityEngine;

public enum SoundType
{
    uiSound,
}

/// <summary>
/// 音效：延时后在自己的 AudioSource 上播放 Resources 里的 "Sound/" + name
/// </summary>
public class SoundHelper : MonoBehaviour
{
    public static SoundHelper Self;

    private SoundHelper()
    {
        Self = this;
    }

    public void PlayOneShot(string name, SoundType type, float delay = 0)
    {
        StartCoroutine(PlayIE(name, delay));
    }

    IEnumerator PlayIE(string name, float delay)
    {
        while (delay > 0)
        {
            // A delay of zero or less skips this loop, so the clip plays within the PlayOneShot
            // call itself.
            delay -= Time.deltaTime;
            yield return null;
        }
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sound/" + name));
    }
}
