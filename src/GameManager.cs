using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level time down; when it reaches zero the player wins only if alive and the slider is
/// over half full.
/// </summary>
public class GameManager : MonoBehaviour
{
    public float levelTime = 300f; // 5 minutes in seconds
    public Text timerText; // Reference to the timer UI text
    private float timeRemaining;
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
        // Update the timer
        if (timerIsRunning)
        {
            // The alive check runs only while time remains; once time hits zero, CheckGameSuccess
            // handles it.
            if (timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                DisplayTime(timeRemaining);

                // Check if the player is alive
                if (!playerController.IsAlive())
                {
                    Debug.Log("游戏失败");
                    loseText.gameObject.SetActive(true);
                    // timeScale 0 makes deltaTime 0, so the countdown freezes but this branch
                    // keeps running every frame.
                    Time.timeScale = 0;
                }
            }
            else
            {
                timeRemaining = 0;
                timerIsRunning = false;

                // Check if the game was successful before the timer hit zero
                CheckGameSuccess();
            }
        }
    }

    private void StartTimer()
    {
        timeRemaining = levelTime;
        timerIsRunning = true;
    }

    private void DisplayTime(float timeToDisplay)
    {
        // Format remaining time in minutes and seconds
        timeToDisplay += 1; // Display an extra second for smoother countdown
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
            loseText.gameObject.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            // Check if more than half of the slider is filled
            if (sliderController.slider.value > 0.5f)
            {
                Debug.Log("游戏成功");
                winText.gameObject.SetActive(true);
                Time.timeScale = 0;
            }
            else
            {
                Debug.Log("游戏失败");
                loseText.gameObject.SetActive(true);
                Time.timeScale = 0;
            }
        }
    }
}
