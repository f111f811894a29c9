/*
 * Serializable settings for one named sound, which AudioManager copies onto the AudioSource it
 * creates.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

[System.Serializable] 
public class Sound{

    public string name;
    public AudioClip clip;
    [Range(0f,1f)]
    public float volume;
    [Range(0.1f,3f)]
    public float pitch;
    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
