/*
 * Holds one sound's AudioSource; Play adds it, so Play must come before isPlaying or Stop.
 */
using UnityEngine;

public class AudionObject : MonoBehaviour
{
    private AudioSource source;

    public bool isPlaying
    {
        get { return source.isPlaying; }
    }

    public void Play(AudioClip clip, bool loop)
    {
        source = this.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public void Stop()
    {
        source.Stop();
    }
}
