/*
 * Each call flips the global audio pause, muting or resuming all sound.
 */
using UnityEngine;

public class MuteScript : MonoBehaviour
{
    public void Mute(){
        AudioListener.pause = !AudioListener.pause;
    }
    
}
