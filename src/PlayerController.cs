/*
 * Drives a 2D player. Each frame it sets the Rigidbody2D velocity from the movement axes, passes
 * the axes and a moving flag to the Animator, and mirrors the sprite to face left or right.
 * Touching an enemy trigger costs 20 health, plays a hit sound, sets the isHurt animator flag and
 * starts a 2-second invincibility window. Health is clamped to 0..maxHealth and shown by five
 * heart images found by name at Start, one per 20 health.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public float health = 100f;
    public float speed = 5f;
    public float maxHealth = 100f;
    public Image[] hearts;

    private bool isInvincible = false;
    private float invincibleDuration = 2f;
    private float invincibleTimer = 0f;

    private float hurtDuration = 1f;
    private float hurtTimer = 0f;

    public AudioClip playerHitSound;

    public GameObject DamageEffect;

    private Rigidbody2D rigidbody;
    private Animator animator;

    private float inputX;
    private float inputY;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        
        hearts = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            // Requires objects named Heart1 to Heart5 under HealthUI, each with an Image
            // component.
            hearts[i] = GameObject.Find($"HealthUI/Heart{i + 1}").GetComponent<Image>();
        }
        UpdateHealthUI();
    }

    void Update()
    {
        inputX = Input.GetAxisRaw("Horizontal");
        inputY = Input.GetAxisRaw("Vertical");
        // Normalizing keeps diagonal speed equal to straight speed: input (1,1) becomes about
        // (0.71,0.71) before scaling by speed.
        Vector2 moveDirection = (transform.right * inputX + transform.up * inputY).normalized;
        rigidbody.velocity = moveDirection * speed;

        //动画相关设置
        animator.SetFloat("InputX", inputX);
        animator.SetFloat("InputY", inputY);

        if (moveDirection != Vector2.zero)
        {
            animator.SetBool("isMoving", true);

            // When inputX is 0 the scale is left alone, so the player keeps facing the last
            // horizontal direction.
            if (inputX > 0)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            else if (inputX < 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        else
        {
            animator.SetBool("isMoving", false);
        }
        //处理无敌时间
        if (isInvincible)
        {
            invincibleTimer += Time.deltaTime;
            if (invincibleTimer >= invincibleDuration)
            {
                isInvincible = false;
                invincibleTimer = 0f;
            }
        }

        //处理受伤受击动画
        if (animator.GetBool("isHurt"))
        {
            // This runs every frame while isHurt is set. The flag clears after hurtDuration (1 s),
            // while invincibility lasts 2 s.
            DamageEffect.GetComponent<DamageFlashEffect>().TriggerDamageFlash();
            hurtTimer += Time.deltaTime;
            if (hurtTimer >= hurtDuration)
            {
                animator.SetBool("isHurt", false);
                hurtTimer = 0f;
            }
        }
    }

    /// <summary>
    /// Applies the same clamping and UI refresh as ModifyHealth, but takes an integer and does not
    /// log.
    /// </summary>
    public void AddHealth(int amount)
    {
        health += amount;
        // 确保生命值不会超过最大值
        health = Mathf.Clamp(health, 0f, maxHealth);
        // 更新UI

        UpdateHealthUI();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy") && !this.isInvincible)
        {
            this.ModifyHealth(-20f);
            isInvincible = true; // 进入无敌状态
            animator.SetBool("isHurt", true);
            
            //触碰敌人造成伤害，角色播放受击声音
            AudioSource.PlayClipAtPoint(playerHitSound, transform.position);

            // Resetting the timer makes the hurt state last a full hurtDuration from this hit.
            hurtTimer = 0;
        }
    }

    void UpdateHealthUI()
    {
        // Health 60 gives 3 hearts and 59 gives 2, so a heart hides as soon as any of its 20
        // points is missing.
        int fullHearts = Mathf.FloorToInt(this.health / 20f);

        // 更新爱心图标的显示状态
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i].enabled = i < fullHearts;
        }
    }

    public void ModifyHealth(float amount)
    {
        health += amount;
        health = Mathf.Clamp(health, 0f, maxHealth);
        Debug.Log($"Health modified: {health}");

        UpdateHealthUI();
    }
    public bool IsAlive()
    {
        // Zero health, which the clamp allows, counts as dead.
        return health > 0f;
    }
}
