/*
 * Spawns the bubble prefab at spawnPoint every 30 seconds without end, with the first one 30
 * seconds after Start. Each new bubble first destroys any bubble still present. Each spawn also
 * starts a timer that destroys the current bubble after bubbleDuration, which is 10 s by default.
 */
using System.Collections;
using UnityEngine;

public class BubbleSpawner : MonoBehaviour
{
    public GameObject bubblePrefab; // 泡泡预制体
    public Transform spawnPoint; // 泡泡生成位置
    public float bubbleDuration = 10f; // 泡泡存在的时间

    private GameObject currentBubble; // 当前生成的泡泡

    void Start()
    {
        StartCoroutine(SpawnBubbleAtIntervals());
    }

    IEnumerator SpawnBubbleAtIntervals()
    {
        while (true)
        {
            yield return new WaitForSeconds(30f); // 等待30秒
            SpawnBubble();
            yield return new WaitForSeconds(30f); // 再等待30秒
            SpawnBubble();
        }
    }

    void SpawnBubble()
    {
        if (currentBubble != null)
        {
            Destroy(currentBubble);
        }

        // 在生成位置生成泡泡
        currentBubble = Instantiate(bubblePrefab, spawnPoint.position, Quaternion.identity);

        // 设置泡泡的存活时间
        StartCoroutine(DestroyBubbleAfterTime(bubbleDuration));
    }

    IEnumerator DestroyBubbleAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        // The timer checks whichever bubble is current when it ends, and it skips a bubble that
        // has already been destroyed.
        if (currentBubble != null)
        {
            Destroy(currentBubble);
        }
    }
}
