/*
 * Runs an intro of image panels that cross-fade one into the next, then fades the screen to black
 * and loads the next scene. Start sets up looping music, hooks up the skip and next buttons, makes
 * every panel transparent except the first, and starts an automatic sequence. The automatic
 * sequence and the next button both advance through TransitionToNextPanel, and the shared
 * isTransitioning flag keeps them from starting overlapping fades. Skipping, or pressing next on
 * the last panel, goes through LoadNextScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class ComicIntroController : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] private float fadeDuration = 1.5f;
    [SerializeField] private float panelDisplayTime = 3f;
    [SerializeField] private string nextSceneName = "GameScene";

    [Header("漫画面板设置")]
    [SerializeField] private Image[] comicPanels;  // 存储所有漫画面板

    [Header("UI元素")]
    [SerializeField] private Button skipButton;
    [SerializeField] private Button nextButton;

    [Header("音频设置")]
    [SerializeField] private AudioClip backgroundMusic;
    [SerializeField] private AudioClip pageTurnSound;

    /// <summary>
    /// Index of the panel that is fully shown; only TransitionToNextPanel increments it, and only
    /// after its fade ends.
    /// </summary>
    private int currentPanelIndex = 0;
    private bool isTransitioning = false;
    private AudioSource audioSource;

    private void Start()
    {
        SetupAudio();
        SetupButtons();
        InitializePanels();
        StartCoroutine(PlayIntroSequence());
    }

    private void SetupAudio()
    {
        // The AudioSource is added at runtime, so the object needs none of its own. It plays only
        // the background music, while page-turn sounds use PlayClipAtPoint's temporary source.
        audioSource = gameObject.AddComponent<AudioSource>();
        if (backgroundMusic != null)
        {
            audioSource.clip = backgroundMusic;
            audioSource.loop = true;
            audioSource.Play();
        }
    }

    private void SetupButtons()
    {
        if (skipButton != null)
        {
            skipButton.onClick.AddListener(SkipIntro);
        }

        if (nextButton != null)
        {
            nextButton.onClick.AddListener(ShowNextPanel);
            nextButton.gameObject.SetActive(true);
        }
    }

    private void InitializePanels()
    {
        // 初始化所有面板为透明
        foreach (var panel in comicPanels)
        {
            Color color = panel.color;
            color.a = 0;
            panel.color = color;
            // Panels stay active and are hidden only through alpha, so a cross-fade can show two
            // of them at once.
            panel.gameObject.SetActive(true);
        }

        // 显示第一个面板
        if (comicPanels.Length > 0)
        {
            Color firstPanelColor = comicPanels[0].color;
            firstPanelColor.a = 1;
            comicPanels[0].color = firstPanelColor;
        }
    }
    private void ShowNextPanel()
    {

        // A click during a fade is ignored. With three panels, index 0 or 1 starts a fade and
        // index 2 loads the scene.
        if (!isTransitioning && currentPanelIndex < comicPanels.Length - 1)
        {
            StartCoroutine(TransitionToNextPanel());
        }
        else if (!isTransitioning && currentPanelIndex == comicPanels.Length - 1)
        {
            // 如果是最后一张图，点击按钮直接进入游戏场景
            LoadNextScene();
        }
    }


    private IEnumerator TransitionToNextPanel()
    {
        isTransitioning = true;

        if (pageTurnSound != null)
        {
            AudioSource.PlayClipAtPoint(pageTurnSound, Camera.main.transform.position);
        }

        // This needs currentPanelIndex + 1 to be a valid index; both callers check that the
        // current index is below the last before starting it.
        Image currentPanel = comicPanels[currentPanelIndex];
        Image nextPanel = comicPanels[currentPanelIndex + 1];
        float elapsedTime = 0;

        while (elapsedTime < fadeDuration)
        {
            elapsedTime += Time.deltaTime;
            // Progress can pass 1 on the final frame, and Mathf.SmoothStep clamps it, so the
            // panels end at exactly 0 and 1 alpha. With fadeDuration 1.5, both alphas are 0.5 at
            // 0.75 s.
            float progress = elapsedTime / fadeDuration;

            float currentAlpha = Mathf.SmoothStep(1, 0, progress);
            float nextAlpha = Mathf.SmoothStep(0, 1, progress);

            Color currentColor = currentPanel.color;
            Color nextColor = nextPanel.color;

            currentColor.a = currentAlpha;
            nextColor.a = nextAlpha;

            currentPanel.color = currentColor;
            nextPanel.color = nextColor;

            yield return null;
        }
        // The index moves only after the fade, so a click during the fade still sees the old
        // panel.
        currentPanelIndex++;
        isTransitioning = false;

        // 检查是否为最后一页
        if (currentPanelIndex == comicPanels.Length - 1)
        {
            nextButton.GetComponentInChildren<Text>().text = "开始游戏";
        }
    }
    private IEnumerator PlayIntroSequence()
    {
        // 等待初始停顿
        yield return new WaitForSeconds(0.5f);

        // 依次显示每个面板
        for (int i = 0; i < comicPanels.Length; i++)
        {
            // Each pass waits panelDisplayTime before a possible advance, so a panel shows for
            // that long plus the fade. The final pass only waits, since no panel follows.
            yield return new WaitForSeconds(panelDisplayTime);

            if (currentPanelIndex < comicPanels.Length - 1)
            {
                if (!isTransitioning)
                {
                    StartCoroutine(TransitionToNextPanel());
                }
                // If a click already started a fade, this loop starts none of its own and waits
                // for that fade to finish.
                while (isTransitioning)
                {
                    yield return null;
                }
            }

        }

        // This is reached after every pass of the loop, so the button is relabelled even if the
        // user never clicked through.
        if (nextButton != null)
        {
            nextButton.GetComponentInChildren<Text>().text = "开始游戏";
        }
    }

    private void SkipIntro()
    {
        LoadNextScene();
    }

    private void LoadNextScene()
    {
        StartCoroutine(FadeOutAndLoadScene());
    }

    private IEnumerator FadeOutAndLoadScene()
    {
        // Builds a full-screen overlay at runtime; sorting order 999 draws it above canvases with
        // lower orders.
        GameObject fadeObject = new GameObject("Fade");
        Canvas canvas = fadeObject.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.sortingOrder = 999;

        Image fadeImage = fadeObject.AddComponent<Image>();
        fadeImage.color = new Color(0, 0, 0, 0);

        float elapsedTime = 0;
        while (elapsedTime < fadeDuration)
        {
            elapsedTime += Time.deltaTime;
            // Lerp clamps its factor, so alpha reaches 1 before the load. With fadeDuration 1.5,
            // alpha is about 0.5 at 0.75 s.
            float alpha = Mathf.Lerp(0f, 1f, elapsedTime / fadeDuration);
            fadeImage.color = new Color(0, 0, 0, alpha);
            yield return null;
        }

        SceneManager.LoadScene(nextSceneName);
    }
}
