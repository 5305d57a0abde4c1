using UnityEngine;

/// <summary>
/// Keeps at most one spawned collectible alive, replacing it at a random point in the area every
/// spawnInterval seconds.
/// </summary>
public class CollectionSpawner : MonoBehaviour
{
    public GameObject collectiblePrefab; // Prefab of the collectible item
    public float spawnInterval = 10f; // Interval between spawns in seconds
    public Vector2 spawnAreaMin; // Minimum boundaries for the spawn area
    public Vector2 spawnAreaMax; // Maximum boundaries for the spawn area

    private float spawnTimer;
    private GameObject previousCollectible;

    private void Start()
    {
        spawnTimer = spawnInterval;
    }

    private void Update()
    {
        // Check if it's time to spawn a new collectible
        spawnTimer -= Time.deltaTime;
        if (spawnTimer <= 0f)
        {
            SpawnCollectible();
            spawnTimer = spawnInterval;
        }
    }

    private void SpawnCollectible()
    {
        // Destroy the previous collectible if it exists
        if (previousCollectible != null)
        {
            // An already collected item is destroyed, and Unity's null check treats it as null, so
            // this step is skipped then.
            Destroy(previousCollectible);
        }

        // Generate random position within the specified spawn area
        float randomX = Random.Range(spawnAreaMin.x, spawnAreaMax.x);
        float randomY = Random.Range(spawnAreaMin.y, spawnAreaMax.y);
        Vector3 spawnPosition = new Vector3(randomX, randomY, 0f);

        // Spawn the collectible at the random position
        previousCollectible = Instantiate(collectiblePrefab, spawnPosition, Quaternion.identity);
    }
}
