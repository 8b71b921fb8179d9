namespace GameEngine
{
    /// <summary>
    /// A touch between two objects: the other object, the mover's velocity at the touch, and the
    /// normal of the hit shape at the contact.
    /// </summary>
    class Collision
    {
        public GameObject hitGameObject;
        public Vector velocity;
        public Vector normal;

        public Collision(GameObject hitGameObject, Vector velocity, Vector normal)
        {
            this.hitGameObject = hitGameObject;
            this.velocity = velocity;
            this.normal = normal;
        }
    }
}
