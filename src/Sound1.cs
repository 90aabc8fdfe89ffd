/*
 * A serializable entry that pairs a name with a clip, a loop flag and a runtime source.
 */
using UnityEngine;

[System.Serializable]
public class Sound1 
{
    public string name;

    public AudioClip clip;

    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
