/*
 * Checks level flow through the Play helpers: the timed events and the sixty-second pause of the
 * first level, reset after a loss, the typed dialogue and its Next button, the slider showing the
 * player's share of painted tiles, and the win, lose and clock rules of the second and third
 * levels. PlayerDiesAndTheLevelIsLost is shared by several tests; it deals 100 damage and expects
 * the lose screen and timeScale 0. Some tests shorten GameManager.levelTime right after booting so
 * that the countdown ends within seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    static void PlayerDiesAndTheLevelIsLost()
    {
        // ModifyHealth(-100) empties full health in one call.
        Find<PlayerController>().ModifyHealth(-100f);
        Do("wait 0.05");
        Assert.True(Shown("LoseText"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void LevelOneRunsItsTimedEventsAndPausesAtSixtySeconds()
    {
        Host.Boot(3);
        Do("wait 2.9");
        // At 2.9 s the timer is hidden and EnemySpawner_2 does not exist; by 3.1 s the spawner
        // does.
        Assert.False(Shown("TimerText"));
        Assert.Empty(Named("EnemySpawner_2"));
        Do("wait 0.2");
        Assert.Single(Named("EnemySpawner_2"));

        // Running away from the enemies keeps the player alive.
        Do("hold A", "wait 9");
        // At 12.1 s the timer reads 04:48; the asserts fit a countdown from 300 s that rounds up,
        // since 300 - 12.1 = 287.9 shows as 4 min 48 s.
        Assert.Equal("04:48", Text("TimerText"));
        Do("wait 47.7");
        // The pause falls between 59.8 s and 60.1 s.
        Assert.Equal(1f, Time.timeScale);
        Do("wait 0.3");
        Assert.Equal(0f, Time.timeScale);
        // When the pause hits, the dialogue stands at index 6.
        Assert.Equal(6, Find<DialogueManager>().index);
        // The event fires once: Next still moves the dialogue on while paused.
        Do("press NextButton", "wait 0.1");
        Assert.Equal(7, Find<DialogueManager>().index);

        // On a fresh boot, dying one second in also loses.
        Host.Boot(3);
        Do("wait 1");
        PlayerDiesAndTheLevelIsLost();
    }

    [Fact]
    public void ResetReloadsTheLevelAndUnpauses()
    {
        Host.Boot(4);
        Do("wait 2");
        PlayerDiesAndTheLevelIsLost();

        // Reset reloads the same scene: Level2 again, timeScale back to 1, full health, the lose
        // text hidden and the timer back at its start.
        Do("press ResetButton", "wait 0.05");
        Assert.Equal("Level2", SceneName);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("LoseText"));
        Assert.Equal(100f, Find<PlayerController>().health);
        Assert.Equal("05:00", Text("TimerText"));
    }

    [Fact]
    public void DialogueTypesAdvancesAndTheFifthSentenceStartsTheEnemies()
    {
        Host.Boot(3);
        var dialogue = Find<DialogueManager>();
        Do("wait 0.2");
        // After 0.2 s only 2 to 5 characters of the first sentence are typed, a prefix of it; by
        // 0.7 s the sentence is complete.
        Assert.InRange(dialogue.dialogueText.text.Length, 2, 5);
        Assert.StartsWith(dialogue.dialogueText.text, dialogue.sentences[0]);
        Do("wait 0.5");
        Assert.Equal(dialogue.sentences[0], dialogue.dialogueText.text);
        Do("wait 2");
        // Two seconds after the first sentence is complete, the dialogue moves on to index 1 by
        // itself, and that sentence is still typing.
        Assert.Equal(1, dialogue.index);
        Assert.NotEqual(dialogue.sentences[1], dialogue.dialogueText.text);

        // Next pressed while a sentence is typing completes it at once instead of moving on.
        Do("press NextButton");
        Assert.Equal(dialogue.sentences[1], dialogue.dialogueText.text);
        Do("press NextButton", "press NextButton", "press NextButton", "press NextButton");
        // Each pair of presses finishes a sentence and then moves on, so four presses take the
        // index from 1 to 3.
        Assert.Equal(3, dialogue.index);
        Assert.True(Shown("DialogueText"));
        Assert.Empty(Named("EnemySpawner_2"));
        Do("press NextButton", "press NextButton");
        // Reaching index 4, the fifth sentence, hides the dialogue text and creates
        // EnemySpawner_2.
        Assert.Equal(4, dialogue.index);
        Assert.False(Shown("DialogueText"));
        Assert.Single(Named("EnemySpawner_2"));

        // Next during the pause after a sentence typed out on its own cancels that auto-advance.
        Host.Boot(3);
        dialogue = Find<DialogueManager>();
        // The first sentence finishes typing on its own by 0.8 s; Next then moves to index 1, and
        // 2.2 s later the auto-advance that was pending has not moved it to 2.
        Do("wait 0.8", "press NextButton", "wait 2.2");
        Assert.Equal(1, dialogue.index);
        Assert.Equal(dialogue.sentences[1], dialogue.dialogueText.text);
    }

    [Fact]
    public void SliderIsTheShareOfPlayerTilesAndHalfWithNone()
    {
        Host.Boot(4);
        Do("wait 0.1");
        var slider = Find<Slider>();
        // With no tiles of either kind the slider shows 0.5; after one shot only player tiles
        // exist, which gives 1.
        Assert.Equal(0.5f, slider.value);
        Do("aim 3 0", "click", "wait 3");
        Assert.Equal(1f, slider.value);

        // The painter enemy of the second group paints its tiles at 26 s.
        Do("wait 23");
        int player = Tiles("PlayerTile"), enemy = Tiles("EnemyTile");
        Assert.True(player > 0 && enemy > 0);
        // With both kinds present the value is player / (player + enemy); for example, 30 player
        // tiles and 10 enemy tiles give 0.75.
        Assert.Equal((float)player / (player + enemy), slider.value);
    }

    [Fact]
    public void LevelTwoCountsDownAndWinsWithMoreThanHalfTheTiles()
    {
        Host.Boot(4);
        // Cutting levelTime to 4 right after booting makes the timer start at 00:04.
        Find<GameManager>().levelTime = 4;
        Do("wait 0.1");
        Assert.Equal("00:04", Text("TimerText"));
        // One shot makes every painted tile a player tile, a share of 1, which is more than half,
        // so the level is won when the clock runs out.
        Do("aim 3 0", "click", "wait 4.5");
        Assert.True(Shown("WinText"));
        Assert.False(Shown("LoseText"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void LevelTwoLosesAtZeroWithHalfTheTiles()
    {
        Host.Boot(4);
        Find<GameManager>().levelTime = 1;
        Do("wait 1.5");
        // With no shot fired the share stays exactly 0.5, which is not more than half, so running
        // out of time loses.
        Assert.Equal(0.5f, Find<Slider>().value);
        Assert.True(Shown("LoseText"));
        Assert.False(Shown("WinText"));
    }

    [Fact]
    public void LevelThreeClockCountsUpUntilThePlayerDies()
    {
        Host.Boot(5);
        Do("wait 2.5");
        Assert.Equal("00:02", Text("TimerText"));
        // The third level counts up from zero, 2.5 s shows as 00:02, and the clock stops once the
        // player dies.
        PlayerDiesAndTheLevelIsLost();
        Do("wait 2");
        Assert.Equal("00:02", Text("TimerText"));
    }

    [Fact]
    public void OneLineDialogueTypesThenHidesUnlessCompletedEarly()
    {
        Host.Boot(6);
        // Build index 6 uses DialogueManager_1 with one sentence: it is fully typed by 0.7 s and
        // hidden by 3.7 s.
        var dialogue = Find<DialogueManager_1>();
        Do("wait 0.2");
        Assert.InRange(dialogue.dialogueText.text.Length, 2, 5);
        Do("wait 0.5");
        Assert.Equal(dialogue.sentences[0], dialogue.dialogueText.text);
        Do("wait 3");
        Assert.False(Shown("DialogueText"));

        Host.Boot(6);
        dialogue = Find<DialogueManager_1>();
        Do("wait 0.1");
        // Calling NextSentence while the sentence is typing completes it, and then the text is
        // still shown 4 s later.
        dialogue.NextSentence();
        Assert.Equal(dialogue.sentences[0], dialogue.dialogueText.text);
        Do("wait 4");
        Assert.True(Shown("DialogueText"));
    }
}
