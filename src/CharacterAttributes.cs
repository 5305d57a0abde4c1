/*
 * Holds health and speed for a character, shows health as five heart images, and grants one second
 * of invincibility after an enemy hit. Start finds Heart1 to Heart5 under HealthUI by name, and
 * every health change refreshes them at one heart per 20 health. Hits come from 3D trigger
 * colliders tagged Enemy and cost 20 health each.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterAttributes : MonoBehaviour
{
    public float health = 100f;
    public float speed = 5f;
    public float maxHealth = 100f;
    public Image[] hearts;
    /// <summary>
    /// Health is clamped to 0..maxHealth, so healing past the cap is lost; for example, 90 plus 30
    /// stays at 100.
    /// </summary>
    public virtual void ModifyHealth(float amount)
    {
        health += amount;
        health = Mathf.Clamp(health, 0f, maxHealth);
        Debug.Log($"Health modified: {health}");
        UpdateHealthUI();
    }

    /// <summary>
    /// Speed has no bounds here.
    /// </summary>
    public virtual void ModifySpeed(float amount)
    {
        speed += amount;
        Debug.Log($"Speed modified: {speed}");
    }

    void Start()
    {
        // 初始化爱心图标
        hearts = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            hearts[i] = GameObject.Find($"HealthUI/Heart{i + 1}").GetComponent<Image>();
        }
        UpdateHealthUI();
    }

    void UpdateHealthUI()
    {
        // For example, health 45 gives floor(2.25) = 2 visible hearts, and every heart at or
        // beyond that index is hidden.
        int fullHearts = Mathf.FloorToInt(this.health / 20f);

        // 更新爱心图标的显示状态
        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < fullHearts)
            {
                hearts[i].enabled = true; // 完全显示
            }
            else
            {
                hearts[i].enabled = false; // 隐藏
            }
        }
    }

    private float invincibleDuration = 1.0f;
    private bool isInvincible = false;
    private float invincibleTimer = 0.0f;

    void Update()
    {
        // 处理无敌时间
        if (isInvincible)
        {
            // The timer counts only while invincible and then resets to zero, so each hit gets a
            // full invincibleDuration.
            invincibleTimer += Time.deltaTime;
            if (invincibleTimer >= invincibleDuration)
            {
                isInvincible = false;
                invincibleTimer = 0.0f;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Trigger Entered with: " + other.name);
        if (other.CompareTag("Enemy") && !isInvincible)
        {
            // 进入无敌状态
            Debug.Log("Collided with Enemy, reducing health.");
            ModifyHealth(-20f);
            isInvincible = true;
        }
    }


}
