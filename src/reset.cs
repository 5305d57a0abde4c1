using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reloads the active scene and unpauses once it has loaded.
/// </summary>
public class reset : MonoBehaviour
{
    public void ReinitializeGame()
    {
        // Restart the current scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        // Register the OnSceneLoaded callback
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Unregister the callback to avoid multiple executions
        SceneManager.sceneLoaded -= OnSceneLoaded;

        // After the scene has loaded, find and resume the game
        Time.timeScale = 1; // Resume the game

        // Level_1Manager has a method to resume the game
        Level_1Manager levelManager = FindObjectOfType<Level_1Manager>();
        if (levelManager != null)
        {
            levelManager.ResumeGame();
        }
    }
}
