/*
 * Keeps one audio manager alive across scene loads, gives each configured sound its own
 * AudioSource with that sound's settings, and plays sounds by name, starting with "BGM".
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    public static AudioManager instance;

    private void Awake(){
        if (instance == null)
        {
            instance = this;
            
        }
        else
        {
            // Any later copy removes itself, so the sources are built only once.
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        
        foreach(Sound s in sounds){
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    void Start(){
        
        Play("BGM");
    }

    /// <summary>
    /// The first sound with a matching name wins, and an unknown name only logs a warning.
    /// </summary>
    public void Play(string name){

        // Find sound by name
        Sound s = Array.Find (sounds,sound=>sound.name == name);

        if (s == null){
             Debug.LogWarning("Sound: " + name +"notfound");
            return;
        }

       

        // Play sound
        s.source.Play();
    }


    
}
