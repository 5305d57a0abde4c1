/*
 * Counts spawnInterval seconds of scaled time down to zero, then instantiates enemyGroupPrefab at
 * this object's position, activates it and restarts the countdown. SpawnEnemyGroup is public, so
 * other code can spawn a group at once without touching the timer.
 */
using UnityEngine;

public class EnemySpawner_2 : MonoBehaviour
{
    public GameObject enemyGroupPrefab;
    public float spawnInterval = 10f; // Time interval for spawning groups

    private float timer;

    private void Start()
    {
        timer = spawnInterval;
    }

    private void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0f)
        {
            SpawnEnemyGroup();
            timer = spawnInterval;
        }
    }

    public void SpawnEnemyGroup()
    {
        // Spawn the enemy group prefab
        GameObject enemyGroup = Instantiate(enemyGroupPrefab, transform.position, Quaternion.identity);
        // Activates the copy even if the prefab was saved inactive.
        enemyGroup.SetActive(true);
    }
}
