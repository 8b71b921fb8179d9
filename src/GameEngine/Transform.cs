using System.Drawing;

namespace GameEngine
{
    /// <summary>
    /// Position and size in world units, and rotation in degrees; rotation 0 faces +x.
    /// </summary>
    class Transform : Component
    {
        public Vector Position { get; set; }
        public Vector Size { get; set; } = Vector.One;
        public float rotation;

        public Transform(GameObject gameObject) : base(gameObject, true) { }

        public Vector Forward => Turned(Vector.Right);
        public Vector Backward => Turned(Vector.Left);
        public Vector Left => Turned(Vector.Up);
        public Vector Right => Turned(Vector.Down);

        Vector Turned(Vector direction)
        {
            direction.Rotate(rotation);
            return direction;
        }

        /// <summary>
        /// Keeps the width and sets the height to the image's proportions.
        /// </summary>
        public void MatchAspectRatio(Size imageSize)
        {
            Size = new Vector(Size.x, Size.x * imageSize.Height / imageSize.Width);
        }

        /// <summary>
        /// The inverse of local to world (scale by Size, rotate, add Position).
        /// </summary>
        public Vector ToLocalSpace(Vector worldPoint)
        {
            Vector local = worldPoint - Position;
            local.Rotate(-rotation);
            return new Vector(local.x / Size.x, local.y / Size.y);
        }
    }
}
