/*
 * Keeps one sound-effects player that survives scene loads. The first instance is stored in the
 * static field and marked DontDestroyOnLoad, and later copies destroy themselves. Its play methods
 * call PlayOneShot on the object's AudioSource, so button, shoot and pop sounds can overlap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioClip buttonClickSound; // 按钮点击音效
    public AudioClip shootSound; // 发射泡泡音效
    public AudioClip bubblePopSound; // 泡泡爆炸音效
    AudioSource audioSource;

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
    }

    public void PlayButtonClickSound()
    {
        audioSource.PlayOneShot(buttonClickSound);
    }

    public void PlayShootSound()
    {
        audioSource.PlayOneShot(shootSound);
    }

    public void PlayBubblePopSound()
    {
        audioSource.PlayOneShot(bubblePopSound);
    }
}
