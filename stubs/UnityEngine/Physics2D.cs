// Stand-in for the Unity engine, not the engine: 2D bodies and trigger boxes; Host moves the bodies
// and tells them of their overlaps. No solid collision or gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal HashSet<Collider2D> touching = new HashSet<Collider2D>();

        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }
}
