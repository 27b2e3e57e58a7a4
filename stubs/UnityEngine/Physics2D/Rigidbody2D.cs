// Stand-in for the Unity engine's Rigidbody2D: a body of mass 1 that the physics step moves by its velocity, gravity and the forces added.
using System;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        [NonSerialized] public Vector2 velocity;
        /// <summary>Degrees per second about z.</summary>
        [NonSerialized] public float angularVelocity;
        public float gravityScale = 1f;
        public bool fixedAngle;
        [NonSerialized] Vector2 force;
        [NonSerialized] float torque;

        internal Rigidbody2D() => Physics2D.Add(this);

        /// <summary>A force over the next step (the engine's default force mode).</summary>
        public void AddForce(Vector2 force) => this.force += force;

        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            this.force += force;
            Vector2 r = position - (Vector2)transform.position;
            torque += r.x * force.y - r.y * force.x;
        }

        internal void Move(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force) * dt;
            if (!fixedAngle) angularVelocity += torque * dt * 180f / Mathf.PI;
            force = Vector2.zero;
            torque = 0;
            transform.position += (Vector3)(velocity * dt);
            if (!fixedAngle && angularVelocity != 0) transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
        }

        /// <summary>Moved out of a solid collider: the velocity into it stops, and the contact stops the spin.</summary>
        internal void Push(Vector2 by)
        {
            transform.position += (Vector3)by;
            if (velocity.x * by.x < 0) velocity.x = 0;
            if (velocity.y * by.y < 0) velocity.y = 0;
            angularVelocity = 0;
        }
    }
}
