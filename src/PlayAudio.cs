/*
 * Plays the assigned clip once on the assigned AudioSource whenever PlayAudioClip is called.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    public AudioClip audioClip;
    public AudioSource audioSource;

   

   public void PlayAudioClip()
    {
        audioSource.PlayOneShot(audioClip);
    }
}
