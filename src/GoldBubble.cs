/*
 * Removes itself when an object tagged Player enters its 2D trigger and logs a pickup; if it is
 * destroyed any other way, it logs that it vanished without being picked.
 */
using UnityEngine;

public class GoldBubble : MonoBehaviour
{
    public float bubbleDuration = 10f; // 泡泡存在的时间
    private bool isPicked = false; // 泡泡是否被拾取

    void OnTriggerEnter2D(Collider2D other)
    {
        // 检查碰撞的对象是否为玩家
        if (other.CompareTag("Player") && !isPicked)
        {
            // Destroy takes effect at the end of the frame, so this flag stops a second Player
            // trigger in the same frame from counting twice.
            isPicked = true;
            Debug.Log("泡泡被拾取!");

            // 销毁泡泡
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (!isPicked)
        {
            Debug.Log("泡泡未被拾取，自动消失!");
        }
    }

}
