// Stand-in for the Unity engine's 2D colliders and Collision2D: axis-aligned boxes from the transform's position and scale.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        static int count;
        [NonSerialized] internal readonly int id = ++count;
        public bool isTrigger;

        internal Collider2D() => Physics2D.Add(this);

        /// <summary>The box's size for the transform's scale (taken positive); rotation is not applied.</summary>
        internal abstract Vector2 Size(float scaleX, float scaleY);

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = Size(Math.Abs(s.x), Math.Abs(s.y));
                return new Bounds(transform.position, new Vector3(size.x, size.y, 0));
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size(float scaleX, float scaleY) => new Vector2(size.x * scaleX, size.y * scaleY);
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Size(float scaleX, float scaleY)
        {
            float d = 2f * radius * Math.Max(scaleX, scaleY);
            return new Vector2(d, d);
        }
    }

    /// <summary>What a collision message receives: the other side.</summary>
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
