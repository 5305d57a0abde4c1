/*
 * Shoots a bubble on a left click that is not over UI and not within shootCooldown of the last
 * shot. The bubble spawns at this object's position and flies toward the clicked world point. Each
 * bubble gets its own coroutine that moves it in a straight line at bubbleSpeed for bubbleLifetime
 * seconds. A bubble that overlaps an enemy destroys that enemy and itself; otherwise it destroys
 * itself when its time runs out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.EventSystems;

public class TilePainter_2 : MonoBehaviour
{
    public float bubbleSpeed = 2f; // 泡泡的飞行速度
    public float bubbleMaxSize = 2f; // 泡泡最大大小
    public float bubbleLifetime = 2f; // 泡泡存在时间
    public GameObject bubblePrefab; // 泡泡的预制体

    public float shootCooldown = 1f; // 射击冷却时间
    /// <summary>
    /// Starting at -1 makes -1 plus the default 1 s cooldown equal 0, so the first click is never
    /// blocked by the cooldown.
    /// </summary>
    private float lastShootTime = -1f; // 上次射击时间

    private Camera cam;

    void Awake()
    {
        cam = Camera.main;
    }

    void Update()
    {
        // 如果鼠标左键按下且冷却时间已到，则射击
        if (Input.GetMouseButtonDown(0) && Time.time >= lastShootTime + shootCooldown && !EventSystem.current.IsPointerOverGameObject())
        {
            ShootBubble();
            lastShootTime = Time.time; // 更新上次射击时间
        }
    }

    void ShootBubble()
    {
        Vector3 mouseWorldPos = cam.ScreenToWorldPoint(Input.mousePosition);
        // Clearing z keeps the bubble on the 2D plane. The direction is fixed at spawn, so the
        // bubble does not stop at the click point and keeps going while time remains.
        mouseWorldPos.z = 0;

        GameObject bubble = Instantiate(bubblePrefab, transform.position, Quaternion.identity);
        StartCoroutine(MoveAndGrowBubble(bubble, mouseWorldPos));
    }

    IEnumerator MoveAndGrowBubble(GameObject bubble, Vector3 targetPosition)
    {
        float elapsedTime = 0f;
        Vector3 direction = (targetPosition - bubble.transform.position).normalized;

        while (elapsedTime < bubbleLifetime)
        {
            bubble.transform.position += direction * bubbleSpeed * Time.deltaTime;

            // 检查泡泡是否碰到敌人
            Collider2D[] colliders = Physics2D.OverlapCircleAll(bubble.transform.position, bubble.transform.localScale.x / 2);
            foreach (Collider2D collider in colliders)
            {
                if (collider.CompareTag("Enemy"))
                {
                    // 触碰到敌人时销毁敌人和泡泡
                    Destroy(collider.gameObject);
                    Destroy(bubble);
                    yield break; // 退出协程
                }
            }

            // At the defaults the bubble travels about 4 units (2 units/s for 2 s) before it is
            // removed.
            elapsedTime += Time.deltaTime;
            yield return null; // 等待下一帧，确保泡泡持续存在多个帧
        }

        // 销毁泡泡（在恢复时间结束或未碰撞敌人时）
        Destroy(bubble);
    }
}
