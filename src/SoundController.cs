/*
 * Plays the win or button clip once through the AudioSource on the same object.
 */
using UnityEngine;

public class SoundController : YaSingleMono<SoundController>
{
    public AudioClip winSound;
    public AudioClip btnSound;

    public void PlayWinSound()
    {
        GetComponent<AudioSource>().PlayOneShot(winSound);
    }

    public void PlayBtnSound()
    {
        GetComponent<AudioSource>().PlayOneShot(btnSound);
    }
}
