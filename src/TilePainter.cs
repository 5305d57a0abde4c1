/*
 * On a left click outside UI elements and after the cooldown, launches a bubble from this object
 * toward the mouse's world point. A coroutine moves the bubble in a straight line each frame for
 * bubbleLifetime seconds while checking what it overlaps. On the first Enemy-tagged overlap, or
 * when the lifetime ends, it picks 200 random cells within 5 cells of the bubble and kills enemies
 * found on them. It then paints those cells with paintTiles[0] and flashes them with paintTiles[1]
 * for half a second. Each burst also plays the explosion sound, shakes the screen and destroys the
 * bubble.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TilePainter : MonoBehaviour
{
    private Camera cam;
    public GameObject bubblePrefab;
    public float bubbleSpeed = 2f;
    public float bubbleMaxSize = 2f;
    public float bubbleLifetime = 2f;
    public Tilemap tilemap; // The tilemap where the painting occurs

    public TileBase[] paintTiles; // Array of tiles used for painting

    public float shootCooldown = 1f;
    /// <summary>
    /// Starting at -1 makes the first check -1 + 1 = 0 with the default cooldown, and Time.time is
    /// never below that, so the first click always fires.
    /// </summary>
    private float lastShootTime = -1f;

    public AudioClip shootSound;
    public AudioClip bubbleExplosionSound;

    private void Awake()
    {
        // Cached once. ShootBubble uses it to turn the mouse position into world space.
        cam = Camera.main;
    }

    private void Update()
    {
        // IsPointerOverGameObject keeps clicks on UI elements from firing a bubble. The cooldown
        // is measured in scaled time from the last shot.
        if (Input.GetMouseButtonDown(0) && Time.time >= lastShootTime + shootCooldown && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            ShootBubble();
            lastShootTime = Time.time;
        }
    }

    private void ShootBubble()
    {
        Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
        // Flattening z keeps the direction in the 2D plane; otherwise the camera's depth would
        // enter the direction and shrink its x and y parts.
        mousePos.z = 0f;

        GameObject bubbleObj = Instantiate(bubblePrefab, transform.position, Quaternion.identity);
        StartCoroutine(MoveAndGrowBubble(bubbleObj, mousePos));
        AudioSource.PlayClipAtPoint(shootSound, transform.position);
    }

    private System.Collections.IEnumerator MoveAndGrowBubble(GameObject bubble, Vector3 targetPosition)
    {
        float elapsedTime = 0f;
        // The direction is computed once, so the bubble flies straight and does not stop at the
        // target; it keeps going until the lifetime ends.
        Vector3 direction = (targetPosition - bubble.transform.position).normalized;

        List<Vector3Int> tilePositions = new List<Vector3Int>();

        // The lifetime is counted in scaled frame time, e.g. a speed of 2 over 2 seconds carries
        // the bubble about 4 world units.
        while (elapsedTime < bubbleLifetime)
        {
            // Move the bubble
            bubble.transform.position += direction * bubbleSpeed * Time.deltaTime;

            // Check for enemy collision
            Collider2D[] colliders = Physics2D.OverlapCircleAll(bubble.transform.position, bubble.transform.localScale.x / 2f);
            // The overlap radius is half the bubble's x scale, e.g. 0.5 for a scale of 1.
            foreach (Collider2D col in colliders)
            {
                // The first Enemy-tagged collider in the array triggers the burst; other enemies
                // die only if a painted cell's box reaches them.
                if (col.CompareTag("Enemy"))
                {
                    Vector3Int centerTilePosition = tilemap.WorldToCell(bubble.transform.position);

                    int tileCount = 200; // Number of tiles to paint
                    float maxDistance = 5f; // Maximum distance from the center tile
                    
                    for (int i = 0; i < tileCount; i++)
                    {
                        // Calculate a random direction and distance within the radius
                        Vector2 randomDirection = Random.insideUnitCircle * maxDistance;
                        // Offsets run from -5 to 5, e.g. (2.6, -1.4) rounds to (3, -1). Repeats
                        // are likely, so fewer than 200 distinct cells get painted.
                        Vector3Int tilePosition = centerTilePosition + new Vector3Int(Mathf.RoundToInt(randomDirection.x), Mathf.RoundToInt(randomDirection.y), 0);

                        // Add the tile position to the list
                        tilePositions.Add(tilePosition);
                    }
                    


                    EnemyController enemyController = col.gameObject.GetComponent<EnemyController>();
                    if (enemyController != null)
                    {
                        enemyController.Die();
                    }
                    // if the enemy has EnemyController_2 component, then destroy it
                    else if (col.gameObject.GetComponent<EnemyController_2>() != null)
                    {
                        Destroy(col.gameObject);
                    }
                    
                    // The sound plays at the painter's position, not at the bubble's.
                    AudioSource.PlayClipAtPoint(bubbleExplosionSound, transform.position);
                    ScreenShake.Instance.ShakeScreen();
                    Destroy(bubble);
                    // Painting also checks each cell for enemies, so enemies near the burst die
                    // along with the one that was hit.
                    PaintTileAtPosition(tilePositions);
                    // Leaving here skips the end-of-lifetime burst below, so a bubble bursts only
                    // once.
                    yield break; // Exit the loop if an enemy is hit
                }
            }

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // If no enemy is hit, paint the tiles around the bubble
        if (tilePositions.Count == 0)
        {
            // The center is the bubble's final position once its lifetime has run out.
            Vector3Int centerTilePosition = tilemap.WorldToCell(bubble.transform.position);

            int tileCount = 200; // Number of tiles to paint
            float maxDistance = 5f; // Maximum distance from the center tile

            for (int i = 0; i < tileCount; i++)
            {
                Vector2 randomDirection = Random.insideUnitCircle * maxDistance;
                Vector3Int tilePosition = centerTilePosition + new Vector3Int(Mathf.RoundToInt(randomDirection.x), Mathf.RoundToInt(randomDirection.y), 0);
                tilePositions.Add(tilePosition);
            }
        }

        // Paint tiles around the bubble
        PaintTileAtPosition(tilePositions);
        AudioSource.PlayClipAtPoint(bubbleExplosionSound, transform.position);
        ScreenShake.Instance.ShakeScreen();
        Destroy(bubble);
    }

    private void PaintTileAtPosition(List<Vector3Int> tilePositions)
    {
        // With an empty array the method only logs an error, so nothing is painted and no enemies
        // on those cells are killed.
        if (paintTiles.Length > 0)
        {
            TileBase tile = paintTiles[0]; // Get the first tile from the array
            foreach (Vector3Int position in tilePositions)
            {
                // Check for enemies at the painted position
                Collider2D[] colliders = Physics2D.OverlapBoxAll(tilemap.CellToWorld(position), Vector2.one * 0.3f, 0f);
        
                    // The 0.3 × 0.3 box is placed at CellToWorld, which is the cell's origin
                    // corner on a rectangular grid, not its center.
                    foreach (Collider2D col in colliders)
                    {
                        if (col.CompareTag("Enemy"))
                        {
                            EnemyController enemyController = col.gameObject.GetComponent<EnemyController>();
                            if (enemyController != null)
                            {
                                enemyController.Die();
                            }
                            else if (col.gameObject.GetComponent<EnemyController_2>()  != null)
                            {
                                Destroy(col.gameObject);
                            }
                        }
                    }

                // Repeated positions are simply checked and set again.
                tilemap.SetTile(position, tile);
               
            }

            // Flash the painted tiles
            StartCoroutine(FlashTiles(tilePositions, tile));

           
        }
        else
        {
            Debug.LogError("No paint Tiles provided!");
        }
    }

    private System.Collections.IEnumerator FlashTiles(List<Vector3Int> tilePositions, TileBase originalTile)
    {
        // With a single entry the flash tile is the same as the painted one, so no change is
        // visible.
        TileBase flashTile = paintTiles.Length > 1 ? paintTiles[1] : originalTile;

        
        foreach (Vector3Int position in tilePositions)
        {
            tilemap.SetTile(position, flashTile);
        }
        // If another burst paints overlapping cells during these 0.5 s, this coroutine still sets
        // them back to its own tile afterward.
        yield return new WaitForSeconds(0.5f); // Flash duration

        foreach (Vector3Int position in tilePositions)
        {
            // Every cell ends on paintTiles[0], whatever tile was there before the paint.
            tilemap.SetTile(position, originalTile);
        }
    }
    
}
