/*
 * Plays looping background music from one instance that is kept across scene loads, and later
 * copies are destroyed. ChangeBGM stops the current clip and starts the given one, does nothing on
 * a null clip, and keeps the source's existing loop setting.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip bgmClip;
    public static BGMManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        audioSource = GetComponent<AudioSource>();

        if (bgmClip != null)
        {
            audioSource.clip = bgmClip;
            audioSource.loop = true;
            audioSource.Play();
        }
    }

    public void ChangeBGM(AudioClip newBGM)
    {
        if (audioSource != null && newBGM != null)
        {
            audioSource.Stop();
            audioSource.clip = newBGM;
            audioSource.Play();
        }
    }
}
