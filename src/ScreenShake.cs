using System.Collections;
using UnityEngine;

/// <summary>
/// Camera shake: jolts the camera by random offsets up to shakeMagnitude for shakeDuration, then
/// puts it back where it was. A new shake while one runs restarts it from the same rest position.
/// </summary>
public class ScreenShake : MonoBehaviour
{
    public float shakeDuration = 0.2f;
    public float shakeMagnitude = 0.2f;

    public static ScreenShake Instance { get; private set; }

    private Vector3 originalPosition;
    private bool isShaking = false;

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
    }

    public void ShakeScreen()
    {
        // Only a shake from rest records the position, so overlapping shakes still end there.
        if (!isShaking)
        {
            originalPosition = transform.position;
        }
        StopAllCoroutines();
        StartCoroutine(ShakeRoutine());
    }

    private IEnumerator ShakeRoutine()
    {
        isShaking = true;
        float elapsedTime = 0f;

        while (elapsedTime < shakeDuration)
        {
            elapsedTime += Time.deltaTime;
            Vector2 offset = Random.insideUnitCircle * shakeMagnitude;
            transform.position = originalPosition + new Vector3(offset.x, offset.y, 0);
            yield return null;
        }

        transform.position = originalPosition;
        isShaking = false;
    }
}
