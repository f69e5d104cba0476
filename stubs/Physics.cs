// Stand-in for the Unity engine: plain 2D bodies and trigger shapes. Not a physics engine: bodies move by
// their velocity, shapes are axis-aligned, and only overlaps are found.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Half => Vector2.zero;
        internal virtual float Radius => 0;

        /// <summary>
        /// Tests this shape, a box with rounded corners, against another one centred at the point.
        /// </summary>
        internal bool Overlaps(Vector2 centre, Vector2 half, float radius)
        {
            var at = (Vector2)transform.position;
            float dx = Math.Abs(at.x - centre.x) - Half.x - half.x, dy = Math.Abs(at.y - centre.y) - Half.y - half.y, r = Radius + radius;
            float ex = Math.Max(dx, 0), ey = Math.Max(dy, 0);
            return dx < r && dy < r && ex * ex + ey * ey <= r * r;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius;

        internal override float Radius => radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal override Vector2 Half => size * 0.5f;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size;

        internal override Vector2 Half => size * 0.5f;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) => Overlap(point, Vector2.zero, radius, layerMask);

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask) => Overlap(point, size * 0.5f, 0, layerMask);

        private static Collider2D[] Overlap(Vector2 point, Vector2 half, float radius, int layerMask)
        {
            return Engine.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Overlaps(point, half, radius)).ToArray();
        }
    }
}
