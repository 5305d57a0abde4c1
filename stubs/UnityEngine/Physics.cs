// Stand-in for the Unity engine: 2D and 3D colliders as circles, Rigidbody2D velocity and the
// Physics2D overlap queries. There is no solver; Engine.cs moves bodies and sends trigger enters.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual float Radius => 0f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
    }

    public class Collider : Component
    {
        internal virtual float Radius => 0f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Engine.All<Collider2D>().Where(c => Vector2.Distance(c.transform.position, point) < radius + c.Radius).ToArray();

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) =>
            Engine.All<Collider2D>().Where(c =>
            {
                // The point of the box nearest to the circle's centre.
                Vector2 center = c.transform.position;
                var nearest = new Vector2(Math.Clamp(center.x, point.x - size.x / 2, point.x + size.x / 2),
                                          Math.Clamp(center.y, point.y - size.y / 2, point.y + size.y / 2));
                return Vector2.Distance(center, nearest) < c.Radius;
            }).ToArray();
    }
}
