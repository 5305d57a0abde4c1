using UnityEngine;

/// <summary>
/// Health pickup that is consumed only when the entering Player-tagged object has a
/// PlayerController.
/// </summary>
public class Heart : MonoBehaviour
{
    public int healthIncrement = 20; // Amount to increase player's health
    public PlayerController playerController;
    public AudioClip collectSound;

    // This method is called when another collider enters the trigger collider attached to this object
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Check if the object entering the trigger is the player
        if (other.CompareTag("Player"))
        {
            // Get the PlayerController component from the player object

           
            // Call a method on the player controller to increase health
            PlayerController playerController = other.GetComponent<PlayerController>();
            // The serialized playerController field is shadowed here; the component is read from
            // the collider instead.
            if (playerController != null)
            {   
                playerController.AddHealth(healthIncrement);
                if (collectSound != null)
                {
                // PlayClipAtPoint uses a temporary object, so the sound keeps playing after this
                // pickup is destroyed.
                AudioSource.PlayClipAtPoint(collectSound, transform.position);
                }
                Destroy(gameObject);
            }
        }
    }

    
}
