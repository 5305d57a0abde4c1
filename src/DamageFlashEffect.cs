/*
 * Flashes a screen vignette image when damage is reported. Its alpha rises along an animation
 * curve, scaled to maxAlpha, over flashDuration, then falls linearly to zero over fadeOutDuration.
 * A static Instance holds the first copy, later copies destroy themselves, and Awake makes the
 * vignette start transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageFlashEffect : MonoBehaviour
{
    [Header("Flash Settings")]
    [SerializeField] private float maxAlpha = 0.6f;
    [SerializeField] private float flashDuration = 0.2f;
    [SerializeField] private float fadeOutDuration = 0.3f;
    [SerializeField] private AnimationCurve flashCurve =
        AnimationCurve.EaseInOut(0, 0, 1, 1);

    [Header("References")]
    [SerializeField] private Image damageVignette;

    public static DamageFlashEffect Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        if (damageVignette != null)
        {
            Color vignetteColor = damageVignette.color;
            vignetteColor.a = 0;
            damageVignette.color = vignetteColor;
        }
    }

    public void TriggerDamageFlash()
    {
        // This cancels a running flash, so repeated calls restart the rise from the start of the
        // curve instead of stacking.
        StopAllCoroutines();
        StartCoroutine(DamageFlashRoutine());
    }

    private System.Collections.IEnumerator DamageFlashRoutine()
    {
        float elapsedTime = 0f;
        Color vignetteColor = damageVignette.color;

        // 闪光效果
        while (elapsedTime < flashDuration)
        {
            elapsedTime += Time.deltaTime;
            float normalizedTime = elapsedTime / flashDuration;

            // 使用AnimationCurve创建平滑的闪光效果
            float alpha = flashCurve.Evaluate(normalizedTime) * maxAlpha;

            vignetteColor.a = alpha;
            damageVignette.color = vignetteColor;

            yield return null;
        }

        // 淡出效果
        elapsedTime = 0f;
        // The fade starts from whatever alpha the last flash frame reached, so there is no jump
        // between the two phases.
        float startAlpha = vignetteColor.a;

        while (elapsedTime < fadeOutDuration)
        {
            elapsedTime += Time.deltaTime;
            float normalizedTime = elapsedTime / fadeOutDuration;

            // 线性淡出
            float alpha = Mathf.Lerp(startAlpha, 0f, normalizedTime);

            vignetteColor.a = alpha;
            damageVignette.color = vignetteColor;

            yield return null;
        }

        // 确保最终状态透明
        vignetteColor.a = 0;
        damageVignette.color = vignetteColor;
    }
}
