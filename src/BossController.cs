/*
 * Slides the object left and right around its start position every frame, and from Start runs an
 * endless coroutine that fires an attack every 8 to 15 seconds. Each attack starts a second
 * coroutine that paints a vertical strip of tiles upward from the boss's current cell. It also
 * plays the optional sound and turns on the effect object and the attack animator flag for one
 * second. The strip coroutine runs on its own, so the one-second effect window overlaps the
 * strip's paint run of at least 2.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class BossController : MonoBehaviour
{
    public float moveSpeed = 4f;
    public float moveRange = 5f;
    public float bubbleSpeed = 4f;
    public float bubbleMaxSize = 2f;
    public float bubbleCooldown = 1f;
    public GameObject bubblePrefab;
    public Tilemap tilemap; // Tilemap for painting tiles
    public TileBase paintTile; // Tile to paint with

    public GameObject effect;
    public Animator animator;

    public AudioClip collectSound;

    /// <summary>
    /// Set once in Start. The patrol bounds are measured from it, so the boss covers 2 × moveRange,
    /// e.g. from x = -5 to x = 5 when it starts at 0 with a range of 5.
    /// </summary>
    private Vector3 startPosition;
    private bool movingRight = true;
    private bool canShoot = true;

    private void Start()
    {
        startPosition = transform.position;
        StartCoroutine(PaintVerticalStripeRoutine());
    }

    private void Update()
    {
        MoveBoss();
    }

    private void MoveBoss()
    {
        if (movingRight)
        {
            transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
            // The direction flips only after the position has passed the bound, so the boss can
            // overshoot it by up to one frame's step of moveSpeed × deltaTime.
            if (transform.position.x >= startPosition.x + moveRange)
            {
                movingRight = false;
            }
        }
        else
        {
            transform.Translate(Vector2.left * moveSpeed * Time.deltaTime);
            if (transform.position.x <= startPosition.x - moveRange)
            {
                movingRight = true;
            }
        }
    }

    

    private IEnumerator PaintVerticalStripeRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(8f, 15f)); // Wait for 8-15 seconds before starting the next stripe

            // Passes the position at this moment, so the strip stays where it began while the boss
            // keeps moving.
            StartCoroutine(PaintVerticalStripe(transform.position));
            if (collectSound != null)
            {
            AudioSource.PlayClipAtPoint(collectSound, transform.position);
            }
            effect.SetActive(true);
            animator.SetBool("isAttack ",true);
            // The effect and flag stay on for one second of scaled time, and the next random wait
            // starts only after they are turned off.
            yield return new WaitForSeconds(1f);
            effect.SetActive(false);
            animator.SetBool("isAttack ",false);
        }
        
    }

    private IEnumerator PaintVerticalStripe(Vector3 position)
    {
        Vector3Int baseTilePosition = tilemap.WorldToCell(position);
        int stripeLength = 80;
        int stripeWidth = 8; // Overall stripe width
        float paintInterval = 0.03f; // Interval between painting steps

        

        int currentLength = 0;
        // Each pass paints one row at height currentLength and then waits paintInterval, so 80
        // rows grow upward over at least 2.4 seconds. With stripeWidth 8 the x loop runs from -4
        // to 4, which is 9 cells per row.
        while (currentLength < stripeLength)
        {
            // Paint a row of columns centered around the baseTilePosition across the stripe width
            for (int x = -stripeWidth / 2; x <= stripeWidth / 2; x++)
            {
                Vector3Int tilePosition = baseTilePosition + new Vector3Int(x, currentLength, 0);
                
                    tilemap.SetTile(tilePosition, paintTile);
                
            }
            currentLength++;
            yield return new WaitForSeconds(paintInterval);
        }
    
    }

}
