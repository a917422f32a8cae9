// Stand-in for the Unity engine's 2D physics: gravity and trigger boxes, with no collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Falls under gravity, its velocity kept from frame to frame.
    public class Rigidbody2D : Component
    {
        internal Vector3 velocity;
    }

    // A box of its object's localScale around its position.
    public class Collider2D : Component
    {
        // The colliders that this one overlapped at the last step; a new list each step.
        internal List<Collider2D> touching = new List<Collider2D>();

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sizeA = transform.localScale, sizeB = other.transform.localScale;
            return System.Math.Abs(a.x - b.x) < (sizeA.x + sizeB.x) / 2
                && System.Math.Abs(a.y - b.y) < (sizeA.y + sizeB.y) / 2;
        }
    }

    public static class Physics2D
    {
        private const float GRAVITY = 9.81f;

        /// <summary>
        /// Moves each body, then calls OnTriggerEnter2D on the behaviours of a body whose collider
        /// has come to overlap another collider, once each time it enters.
        /// </summary>
        internal static void Step(List<GameObject> objects, float deltaTime)
        {
            var colliders = objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            foreach (var gameObject in objects)
            {
                var body = gameObject.GetComponent<Rigidbody2D>();
                if (body == null)
                {
                    continue;
                }

                body.velocity.y -= GRAVITY * deltaTime;
                gameObject.transform.position += body.velocity * deltaTime;

                var collider = gameObject.GetComponent<Collider2D>();
                if (collider == null)
                {
                    continue;
                }

                var touching = colliders.Where(c => c != collider && collider.Overlaps(c)).ToList();
                foreach (var entered in touching.Except(collider.touching))
                {
                    foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>())
                    {
                        Engine.Call(behaviour, "OnTriggerEnter2D", entered);
                    }
                }
                collider.touching = touching;
            }
        }
    }
}
