/*
 * Checks the menu screens by pressing named buttons and reading the active scene: the Start,
 * Levels, level, Menu, Test and Quit buttons, their sounds, the background music kept across
 * scenes, and the intro's cross-fading panels and Skip fade. Host.Boot() with no argument starts
 * at the main menu. The level buttons must also set timeScale back to 1, which is why the loop
 * sets it to 0 before each press.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void MenuButtonsReachEveryScreenAndUnpause()
    {
        Host.Boot();
        Do("press StartButton");
        Assert.Equal("Intro", SceneName);

        Host.Boot();
        // Level1Button, Level2Button and Level3Button load build indexes 3, 4 and 5.
        foreach (var (button, index) in new[] { ("Level1Button", 3), ("Level2Button", 4), ("Level3Button", 5) })
        {
            Do("press LevelsButton");
            Assert.Equal("LevelSelect", SceneName);
            Time.timeScale = 0;
            Do("press " + button);
            Assert.Equal(index, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(1f, Time.timeScale);
            Do("press MenuButton");
            Assert.Equal("MainMenu", SceneName);
        }
        Do("press LevelsButton", "press MenuButton");
        Assert.Equal("MainMenu", SceneName);
    }

    [Fact]
    public void TestButtonLoadsTheTestScene()
    {
        Host.Boot();
        Do("press TestButton");
        Assert.Equal("testScene", SceneName);
    }

    [Fact]
    public void QuitButtonEndsTheGame()
    {
        Host.Boot();
        Do("press QuitButton");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ButtonsPlayTheirSounds()
    {
        Host.Boot();
        Do("press SoundButton");
        // Leaving out the first recorded clip, SoundButton adds Sound and then Collect.
        Assert.Equal(new[] { "Sound", "Collect" }, AudioSource.played.Skip(1));
        Do("press LevelsButton");
        Assert.Equal("ButtonClick", AudioSource.played.Last());
    }

    [Fact]
    public void MusicLoopsAcrossScenesAndLevelOneSwitchesIt()
    {
        Host.Boot();
        var music = BGMManager.instance;
        Assert.Equal("MenuBGM", music.audioSource.clip.name);
        Assert.True(music.audioSource.loop && music.audioSource.isPlaying);

        Do("press LevelsButton", "press MenuButton", "wait 0.1");
        // Back at the main menu there is still one BGMManager, and it is the same instance as
        // before.
        Assert.Single(Named("BGMManager"));
        Assert.Same(music, BGMManager.instance);

        Do("press LevelsButton", "press Level1Button", "wait 0.1");
        Assert.Same(music, BGMManager.instance);
        // Entering level one keeps the same manager, switches its clip to Level1BGM and keeps it
        // playing.
        Assert.Equal("Level1BGM", music.audioSource.clip.name);
        Assert.True(music.audioSource.isPlaying);
    }

    static float[] Alphas() => new[] { "Panel1", "Panel2", "Panel3" }.Select(n => GameObject.Find(n).GetComponent<Image>().color.a).ToArray();

    [Fact]
    public void IntroCrossFadesAndNextOnTheLastPanelStartsTheGame()
    {
        Host.Boot();
        Do("press StartButton", "wait 0.1");
        Assert.Contains("IntroBGM", AudioSource.played);
        // At 0.1 s into the intro only the first panel is visible.
        Assert.Equal(new[] { 1f, 0f, 0f }, Alphas());

        Do("wait 4.2");
        var fading = Alphas();
        // About 4.3 s in, panels 1 and 2 are both partly visible, mid cross-fade; by 5.3 s panel 2
        // is fully shown.
        Assert.True(fading[0] > 0 && fading[0] < 1 && fading[1] > 0 && fading[1] < 1);
        Do("wait 1");
        Assert.Equal(new[] { 0f, 1f, 0f }, Alphas());

        // Next fades to the last panel; a second Next mid-fade is ignored.
        Do("press NextButton", "wait 0.5", "press NextButton", "wait 1.5");
        Assert.Equal(new[] { 0f, 0f, 1f }, Alphas());
        // On the last panel the Next button shows its start label, and the scene stays Intro until
        // Next is pressed again.
        Assert.Equal("开始游戏", GameObject.Find("NextButton/Text").GetComponent<Text>().text);
        Assert.Equal("Intro", SceneName);

        // The automatic sequence reaches its own last step after the manual one; Next still works.
        Do("wait 3", "press NextButton", "wait 1");
        Assert.Equal("Intro", SceneName);
        Do("wait 0.6");
        // After that Next, the scene changes to GameScene between 1 s and 1.6 s later.
        Assert.Equal("GameScene", SceneName);
    }

    [Fact]
    public void SkipFadesToBlackAndLoadsTheGame()
    {
        Host.Boot();
        Do("press StartButton", "wait 1", "press SkipButton", "wait 1");
        var fade = GameObject.Find("Fade").GetComponent<Image>().color;
        // One second after Skip, the Fade image is black and more than half opaque; the game loads
        // within 0.6 s more.
        Assert.True(fade.a > 0.5f && fade.a < 1 && fade.r == 0);
        Do("wait 0.6");
        Assert.Equal("GameScene", SceneName);
    }
}
