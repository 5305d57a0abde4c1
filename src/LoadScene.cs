/*
 * Button handlers that load scenes by build index and set timeScale back to 1, plus a player for
 * one clip that is bound in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public AudioClip collectSound;
    private AudioSource audioSource;

    private void Awake()
    {
        // Reuses an AudioSource already on the object or adds one, so PlayAudio has a source to
        // play on.
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        audioSource.clip = collectSound;

    }
    
    public void returnMenu()
    {
        SceneManager.LoadScene(0);
        // Level managers pause by setting timeScale to 0, so it is restored here. The scene load
        // completes after this frame, so the new scene starts unpaused.
        Time.timeScale = 1f;
    }

    public void intro()
    {
        SceneManager.LoadScene(1);
        Time.timeScale = 1f;
    }

    public void LevelSelect()
    {
        SceneManager.LoadScene(2);
        Time.timeScale = 1f;
    }

    public void Level_1()
    {
        SceneManager.LoadScene(3);
        Time.timeScale = 1f;
    }

    public void Level_2()
    {
        SceneManager.LoadScene(4);
        Time.timeScale = 1f;
    }

    public void Level_3()
    {
        SceneManager.LoadScene(5);
        Time.timeScale = 1f;
    }

    public void PlayAudio()
    {
        // The clip was bound once in Awake, so changing collectSound later does not change what
        // plays; with no clip the call does nothing.
        if (audioSource != null && collectSound != null)
        {
            audioSource.Play();
        }
    }
}
