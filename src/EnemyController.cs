/*
 * Every moveDelay seconds, steps the object one tile toward the object tagged Player. Each
 * component of the direction is rounded, which snaps the step to one of eight grid directions. The
 * step also sets the running flag and flips the sprite to face the move. Die freezes any
 * Rigidbody2D, sets the death flag and destroys the object half a second later; the bubble painter
 * calls it for hits and for painted cells.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float tileSize = 1f; // Size of each tile
    public float moveDelay = 2f; // Delay between moves

    private float moveTimer;
    private Transform playerTransform;
    private Vector3 initialPosition;

    private Animator animator;
    

    private void Start()
    {
        // Find the player by tag
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // If no Player-tagged object exists at Start, playerTransform stays null and Update never
        // moves the enemy, because the player is not searched for again.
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
        // Update timer and step towards the player
        moveTimer += Time.deltaTime;
        if (playerTransform != null && moveTimer >= moveDelay)
        {
            Vector3 direction = (playerTransform.position - transform.position).normalized;
            // Rounds each component of the unit direction, e.g. (0.8, 0.6) becomes (1, 1), a
            // diagonal step, while (0.95, 0.3) becomes (1, 0). A component under 0.5 in size drops
            // to 0.
            Vector3 targetPosition = transform.position + new Vector3(Mathf.Round(direction.x), Mathf.Round(direction.y), 0) * tileSize;
            transform.position = targetPosition;
            animator.SetBool("isRunning", true);
            FlipSprite(direction.x);
            // The timer resets only after a step; while there is no player it just keeps growing.
            moveTimer = 0f;
        }
    }

    private void Patrol()
    {
        // Step in a random direction
        Vector3 randomDirection = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)).normalized;

        Vector3 targetPosition = transform.position + new Vector3(Mathf.Round(randomDirection.x), Mathf.Round(randomDirection.y), 0) * tileSize;
        transform.position = targetPosition;
    }

    private void FlipSprite(float moveDirection)
    {   
        // A negative x scale faces right and a positive one faces left. A zero x component leaves
        // the scale alone, so purely vertical steps keep the last facing.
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

    public void Die()
    {
        // Stop the enemy
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.velocity = Vector2.zero;
            // Making the body kinematic keeps physics from moving it during the half second before
            // it is destroyed.
            rb.isKinematic = true;
        }
        animator.SetBool("died", true);
        // The object lingers 0.5 s so the died animation state can show before it is removed.
        Destroy(gameObject, 0.5f);
        



    }
}
