/*
 * Moves the object one tile at a time on a grid. While W, S, A or D is held, it shifts a target
 * position by tileSize once every moveDelay seconds, and every frame the object slides toward that
 * target at moveSpeed units per second. At the defaults one tile takes 0.2 s to cross, the same as
 * moveDelay, so holding a key gives steady motion.
 */
using UnityEngine;

public class GirdPlayerController : MonoBehaviour
{
    public float tileSize = 1f; // 方块的大小
    public float moveSpeed = 5f; // 控制移动速度
    private float moveDelay = 0.2f; // 移动延迟时间，增大该值会使角色移动更慢

    private Vector3 targetPosition; // 当前角色的目标位置
    private float moveTimer = 0f; // 记录移动时间
    private Rigidbody2D rigidbody;
    private Animator animator;
    private float inputX;
    private float inputY;

    void Start()
    {
        targetPosition = transform.position;
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        // The timer keeps growing while no key is held, so the first press after a pause moves at
        // once.
        moveTimer += Time.deltaTime;

        // 只有在经过足够的延迟时间后才允许移动
        if (moveTimer >= moveDelay)
        {
            // Only one key counts per step, checked in the order W, S, A, D, so holding W and D
            // moves up only.
            if (Input.GetKey(KeyCode.W))
            {
                targetPosition += new Vector3(0, tileSize, 0);
                moveTimer = 0f; // 重置计时器
            }
            else if (Input.GetKey(KeyCode.S))
            {
                targetPosition += new Vector3(0, -tileSize, 0);
                moveTimer = 0f;
            }
            else if (Input.GetKey(KeyCode.A))
            {
                targetPosition += new Vector3(-tileSize, 0, 0);
                moveTimer = 0f;
            }
            else if (Input.GetKey(KeyCode.D))
            {
                targetPosition += new Vector3(tileSize, 0, 0);
                moveTimer = 0f;
            }
        }

        // 平滑地移动到目标位置
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * moveSpeed);
    }
}
