/*
 * Counts elapsed level time upward each frame from Start, shows it as mm:ss, and pauses the game
 * with the lose text as soon as the player is not alive. CheckGameSuccess decides the end state: a
 * dead player loses, and a living one wins only when the slider is over half full. It pauses the
 * game in every branch.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_3GameManager : MonoBehaviour
{
    public Text timerText;
    /// <summary>
    /// Records Time.time when the timer starts, but the displayed time comes from timeElapsed. That
    /// value is summed from deltaTime, so it stops advancing while timeScale is 0.
    /// </summary>
    public float startTime;
    private float timeElapsed;
    private bool timerIsRunning;
     public SliderController sliderController;
    public PlayerController playerController;

    public Text winText;
    public Text loseText;
     
    private void Start()
    {
        StartTimer();
        
    }

    private void Update()
    {
        if (timerIsRunning)
        {
            timeElapsed += Time.deltaTime;
            DisplayTime(timeElapsed);
            // timerIsRunning is never cleared here, so after the pause this check and its log
            // repeat every frame while the frozen display stays unchanged.
            if (!playerController.IsAlive())
            {
            Debug.Log("游戏失败");
            Time.timeScale = 0;
            loseText.gameObject.SetActive(true);
            }
        }
    }

    private void StartTimer()
    {
        startTime = Time.time;
        timerIsRunning = true;
    }

    private void DisplayTime(float timeToDisplay)
    {
        // For example, 125.7 s gives 2 minutes and 5 seconds, shown as "02:05". Past 99 minutes
        // the minutes field prints three digits.
        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);
        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    private void CheckGameSuccess()
    {
        // Check if the player is alive first
        if (!playerController.IsAlive())
        {
            Debug.Log("游戏失败");
            Time.timeScale = 0;
            loseText.gameObject.SetActive(true);

        }
        else
        {
            // Check if more than half of the slider is filled
            if (sliderController.slider.value > 0.5f)
            {
                // The test is strictly greater than 0.5, so a slider at exactly half counts as a
                // loss.
                Debug.Log("游戏成功");
                Time.timeScale = 0;
                winText.gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("游戏失败");
                Time.timeScale = 0;
                loseText.gameObject.SetActive(true);
            }
        }
    }
}
