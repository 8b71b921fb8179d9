using System;
using System.Collections.Generic;

namespace GameEngine
{
    /// <summary>
    /// Moves its object by Velocity against the other enabled objects of the active scene. Two
    /// solid objects never overlap; every touch calls OnCollision on both objects.
    /// </summary>
    class Physics : Component
    {
        public bool isSolid;
        public bool showPhysicsBox = true;
        public Shape[] collisionBoxes = new Shape[0];
        public float bounciness;

        Vector velocity;
        public Vector Velocity => velocity;

        public Physics(GameObject gameObject) : base(gameObject, false) { }

        public void SetVelocity(Vector velocity)
        {
            this.velocity = velocity;
        }

        public void AddVelocity(Vector velocity)
        {
            this.velocity += velocity;
        }

        /// <summary>
        /// Moves in steps no longer than the shortest StepLength of the shapes. A solid mover
        /// stops before a step that would bring it into a solid object, and its velocity reflects
        /// on that object's normal, scaled by bounciness. Moving away from a solid object it
        /// already overlaps is allowed.
        /// </summary>
        public void Update()
        {
            Vector move = velocity * Engine.DeltaTime;
            if (move == Vector.Zero) return;

            float stepLength = float.MaxValue;
            foreach (Shape shape in collisionBoxes)
            {
                stepLength = Math.Min(stepLength, shape.StepLength());
            }
            int steps = Math.Max(1, (int)Math.Ceiling(move.Magnitude / stepLength));
            Vector step = move / steps;

            List<GameObject> touched = new List<GameObject>();
            for (int i = 0; i < steps; i++)
            {
                foreach (GameObject other in Engine.GetActiveScene().GetAllGameObjects())
                {
                    if (other == gameObject || !other.enabled || !other.physics.enabled) continue;

                    Collision collision = CollidersTouching(step, gameObject, other);
                    if (collision == null) continue;

                    if (!touched.Contains(other))
                    {
                        touched.Add(other);
                        gameObject.OnCollision(collision);
                        other.OnCollision(new Collision(gameObject, collision.velocity, collision.normal));
                    }

                    if (isSolid && other.physics.isSolid && Dot(step, collision.normal) < 0)
                    {
                        velocity -= velocity.Project(collision.normal) * (1 + bounciness);
                        return;
                    }
                }
                gameObject.transform.Position += step;
            }
        }

        static float Dot(Vector a, Vector b)
        {
            return a.x * b.x + a.y * b.y;
        }

        /// <summary>
        /// Tests the shapes of a, moved by offset, against those of b. Returns the touch, with b's
        /// normal at a's touching shape, or null.
        /// </summary>
        public static Collision CollidersTouching(Vector offset, GameObject a, GameObject b)
        {
            Vector position = a.transform.Position;
            a.transform.Position = position + offset;
            try
            {
                foreach (Shape shapeA in a.physics.collisionBoxes)
                {
                    foreach (Shape shapeB in b.physics.collisionBoxes)
                    {
                        if (Geometry.AreCollidersTouching(shapeA, shapeB))
                        {
                            return new Collision(b, a.physics.velocity, shapeB.NormalVector(shapeA.GetWorldCenter()));
                        }
                    }
                }
                return null;
            }
            finally
            {
                a.transform.Position = position;
            }
        }
    }
}
