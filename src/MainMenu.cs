/*
 * Start button handler that logs a message and loads the scene named testScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void StartBtnOnClick() 
    {
        Debug.Log("跳转至游戏场景");
        SceneManager.LoadScene("testScene");
    }
}
