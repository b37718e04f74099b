/*
 * Plays three clips through a single AudioSource fetched in Start. Each Play method swaps the clip
 * first, so a new sound cuts off the one playing.
 */
using UnityEngine;

public class ManageSound : MonoBehaviour
{
    public AudioClip soundOnBuy;
    public AudioClip soundOnHook;
    public AudioClip soundOnBomb;
    AudioSource thisAudioSource;
	
	void Start () 
    {
        thisAudioSource = gameObject.GetComponent<AudioSource>();
	}
	
	void Update () 
    {
	
	}

    public void PlaySoundOnBuy()
    {
        // Setting the clip on a playing source restarts playback from the start of the new clip.
        thisAudioSource.clip = soundOnBuy;
        thisAudioSource.Play();
    }

    public void PlaySoundOnHook()
    {
        thisAudioSource.clip = soundOnHook;
        thisAudioSource.Play();
    }

    public void PlaySoundOnBomb()
    {
        thisAudioSource.clip = soundOnBomb;
        thisAudioSource.Play();
    }
    
    public void StopSound()
    {
        thisAudioSource.Stop();
    }
}
