using UnityEngine;

/// <summary>
/// Alternates between the two group prefabs every spawnInterval seconds, starting with the first
/// one.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyGroupPrefab;
    public GameObject enemyGroupPrefab2;
    public float spawnInterval = 10f; // Time interval for spawning groups

    private float timer;
    private bool spawnFirstGroup = true; // Track which prefab to spawn

    private void Start()
    {
        // Starting the timer full delays the first spawn by one full interval rather than spawning
        // at once.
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

    private void SpawnEnemyGroup()
    {
        // Spawn the enemy group prefab
        GameObject enemyGroup;
        if (spawnFirstGroup)
        {
            enemyGroup = Instantiate(enemyGroupPrefab, transform.position, Quaternion.identity);
        }
        else
        {
            enemyGroup = Instantiate(enemyGroupPrefab2, transform.position, Quaternion.identity);
        }   
        // Activated explicitly so the group runs even if the prefab was saved inactive.
        enemyGroup.SetActive(true);
        

        // Toggle the flag for the next spawn
        spawnFirstGroup = !spawnFirstGroup;
    }
}
