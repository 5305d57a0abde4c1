using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level timer that also fires scripted events by elapsed time and ends the level on death or on
/// timeout.
/// </summary>
public class Level_1Manager : MonoBehaviour
{
    public float levelTime = 300f; // 5 minutes in seconds
    public Text timerText; // Reference to the timer UI text
    private float timeRemaining;
    private bool timerIsRunning;
    public AudioClip level1BGM;
    public DialogueManager dialogueManager;

    public SliderController sliderController;
    public PlayerController playerController;
    public EnemySpawner_2 enemySpawner;

    public Text textUI;
    public Text winText;
    public Text loseText;

    private float startTime;
    private bool thirdEventDone;

    private void Start()
    {
        StartTimer();
        // 播放 Level 1 的 BGM
        if (BGMManager.instance != null)
        {
            BGMManager.instance.ChangeBGM(level1BGM);
        }

        // Elapsed time for timed events is measured from here with Time.time, apart from the
        // countdown in timeRemaining.
        startTime = Time.time;
    }

    private void Update()
    {
        // Update the timer
        if (timerIsRunning)
        {
            if (timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                DisplayTime(timeRemaining);
                // Events run only while the countdown is above zero.
                CheckTimedEvents();

                // Check if the player is alive
                if (!playerController.IsAlive())
                {
                    Debug.Log("游戏失败");
                    PauseGame();
                    loseText.gameObject.SetActive(true);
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

    public void StartTimer()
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
            PauseGame();
            loseText.gameObject.SetActive(true);
        }
        else
        {
            // Reaching here means the player is alive, so timing out always counts as a win in
            // this level.
            if (playerController.IsAlive())
            {
                Debug.Log("游戏成功");
                PauseGame();
                winText.gameObject.SetActive(true);
            }
        }
    }

    private void CheckTimedEvents()
    {
        // Time.time stops advancing at timeScale 0, so events are not reached while the game is
        // paused.
        float timeElapsed = Time.time - startTime;

        // First event after 3 seconds
        if (timeElapsed >= 3f)
        {
            enemySpawner.gameObject.SetActive(true);
        }

        // Second event after 12 seconds
        if (timeElapsed >= 12f)
        {
            timerText.gameObject.SetActive(true);
        }

        // Third event after 60 seconds, once: Update keeps calling this while paused
        if (timeElapsed >= 60f && !thirdEventDone)
        {
           thirdEventDone = true;
           // At 60 seconds the dialogue jumps to index 6 and the game pauses, before a default 300
           // second countdown ends.
           dialogueManager.index = 6;
           Debug.Log("游戏胜利");
           PauseGame();

        }
    }

    public void PauseGame()
    {
        // Pausing stops Update-driven movement and WaitForSeconds coroutines, but UI buttons keep
        // working.
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
    }
}
