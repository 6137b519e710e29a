using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's sound player: each sound plays its clip on an AudionObject of its own.
/// </summary>
public class AudionManger : MonoBehaviour
{
    public static AudionManger inter;

    public AudioClip[] clips;

    [HideInInspector]
    public List<AudionObject> audionObjects = new List<AudionObject>();

    private void Awake()
    {
        inter = this;
    }

    /// <summary>
    /// With only, a sound of that name that is still playing is returned instead of a new one.
    /// </summary>
    public AudionObject Play(string name, bool loop = false, bool only = false)
    {
        audionObjects.RemoveAll(o => !o.isPlaying);
        if (only)
        {
            AudionObject playing = audionObjects.Find(o => o.gameObject.name == name);
            if (playing != null)
            {
                return playing;
            }
        }

        AudionObject audionObj = new GameObject(name).AddComponent<AudionObject>();
        audionObj.Play(System.Array.Find(clips, c => c.name == name), loop);
        audionObjects.Add(audionObj);
        return audionObj;
    }
}
