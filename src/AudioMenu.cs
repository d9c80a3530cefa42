/*
 * Plays menu sound effects through one shared AudioSource. Each public method puts a fixed slot of
 * AudioClips, index 0 to 3, into the source and restarts playback, which cuts off any clip still
 * playing.
 */
using UnityEngine;

public class AudioMenu : MonoBehaviour {

    public AudioSource AudioSource;
    public AudioClip[] AudioClips;

    // Use this for initialization
    void Start () {
	
	}
	
	public void PlaySelect()
    {
        AudioSource.clip = AudioClips[0];
        AudioSource.Play();
    }

    public void PlaySwitch()
    {
        AudioSource.clip = AudioClips[1];
        AudioSource.Play();
    }

    public void PlayExit()
    {
        AudioSource.clip = AudioClips[2];
        AudioSource.Play();
    }

    public void PlayEnter()
    {
        AudioSource.clip = AudioClips[3];
        AudioSource.Play();
    }
}
