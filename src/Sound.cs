using System;
using UnityEngine;

/// <summary>
/// One entry of the AudioManager: its name, clip and settings, and the source Awake gives it.
/// </summary>
[Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;
    public float pitch = 1f;
    public bool loop;
    public AudioSource source;
}
