/*
 * Quits the running application when QuitGame is called; Application.Quit has no effect inside the
 * Unity Editor.
 */
using UnityEngine;

public class exit : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
        
    }
}
