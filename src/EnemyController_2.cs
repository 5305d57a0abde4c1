using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Jitters vertically in place and, after 6 seconds, paints a random blob of tiles around itself
/// and destroys itself.
/// </summary>
public class EnemyController_2 : MonoBehaviour
{
    public float tileSize = 1f; // Size of each tile
    public float moveDelay = 0.5f; // Delay between moves

    private float moveTimer;
    private Transform playerTransform;
    private Vector3 initialPosition;

    private Animator animator;



    public Tilemap tilemap; // The tilemap where the painting occurs
    public TileBase[] paintTiles; // Array of tiles used for painting
    
    private float destroyTimer = 0f;

    private void Start()
    {
        // Find the player by tag
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            playerTransform = player.transform;
        }
        // Set initial position to the enemy's starting position
        initialPosition = transform.position;
        animator = GetComponent<Animator>();

    }

    private void Update()
    {
       
        moveTimer += Time.deltaTime;
        // Counts from Start, not from any hit, so every instance paints exactly 6 seconds after it
        // appears.
        destroyTimer += Time.deltaTime; // Increment destroy timer
        // Always jitter up and down
        Patrol();

        // Check if 6 seconds have passed to paint the area around the current position
        if (destroyTimer >= 6f)
        {
            Vector3 paintPosition = transform.position;
            List<Vector3Int> tilePositions = CalculateAndStoreArea(paintPosition);
            PaintTileAtPosition(tilePositions);

            // Destroy this enemy after painting the tiles
            Destroy(gameObject);
        }
    }

    private void Patrol()
    {
        // Generate a random vertical movement direction
        float randomVerticalDirection = Random.Range(-0.1f, 0.1f);
        // Each frame moves up to 0.1 tiles, so the drift depends on frame rate.
        Vector3 moveDirection = new Vector3(0, randomVerticalDirection, 0) * tileSize;

        // Move the enemy up or down based on the random vertical direction
        transform.position += moveDirection;
    }

    private void FlipSprite(float moveDirection)
    {   
        if (moveDirection > 0 )
        {
            // Facing right
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else if (moveDirection < 0)
        {
            // Facing left
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    


    /// <summary>
    /// Picks 360 random cells within a radius of 10 cells; duplicates are allowed, so fewer
    /// distinct tiles may be painted.
    /// </summary>
    private List<Vector3Int> CalculateAndStoreArea(Vector3 bubblePosition)
    {
        List<Vector3Int> tilePositions = new List<Vector3Int>();

        Vector3Int centerTilePosition = tilemap.WorldToCell(bubblePosition);

        int tileCount = 360; // Number of tiles to paint
        float maxDistance = 10f; // Maximum distance from the center tile
        for (int i = 0; i < tileCount; i++)
        {
            // Calculate a random direction and distance within the radius
            Vector2 randomDirection = Random.insideUnitCircle * maxDistance;
            // Rounding the offset to whole cells can put a point at radius 10 just past the
            // circle, for example 9.6 rounding to 10.
            Vector3Int tilePosition = centerTilePosition + new Vector3Int(Mathf.RoundToInt(randomDirection.x), Mathf.RoundToInt(randomDirection.y), 0);

            // Add the tile position to the list
            tilePositions.Add(tilePosition);
        }

        return tilePositions;
    }

    private void PaintTileAtPosition(List<Vector3Int> tilePositions)
    {
        // With an empty paintTiles array nothing is painted, but the enemy is still destroyed.
        if (paintTiles.Length > 0)
        {
            TileBase tile = paintTiles[0];
            foreach (Vector3Int position in tilePositions)
            {
                tilemap.SetTile(position, tile);
            }
        }
    }
}
