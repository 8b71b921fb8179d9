/*
 * Models the region outside an axis-aligned box as a collider, laid out like Rect: the corners
 * come from a center and a full size, and a point is inside the shape when it is outside the box.
 * The center is the local offset plus the parent position only, so parent scale and rotation do
 * not affect it. Geometry reads topLeft and bottomRight for its inverse-rect tests.
 */
using System;
using System.Drawing;

namespace GameEngine
{
    class InverseRect : Shape
    {
        public Vector localCenterPosition;
        public Vector worldSize;

        public Vector worldCenterPosition
        {
            get { return localCenterPosition + parent.Position; }
        }

        /// <summary>
        /// Top Left
        /// </summary>
        public Vector topLeft
        {
            // Each corner is half the size from the center, and the top corners have the smaller
            // y.
            get { return worldCenterPosition + new Vector(-worldSize.x * 0.5f, -worldSize.y * 0.5f); }
        }

        /// <summary>
        /// Top Right
        /// </summary>
        public Vector topRight
        {
            get { return worldCenterPosition + new Vector(worldSize.x * 0.5f, -worldSize.y * 0.5f); }
        }

        /// <summary>
        /// Bottom Left
        /// </summary>
        public Vector bottomLeft
        {
            get { return worldCenterPosition + new Vector(-worldSize.x * 0.5f, worldSize.y * 0.5f); }
        }

        /// <summary>
        /// Bottom Right
        /// </summary>
        public Vector bottomRight
        {
            get { return worldCenterPosition + new Vector(worldSize.x * 0.5f, worldSize.y * 0.5f); }
        }

        public InverseRect(Transform parent, Vector localCenter, Vector worldSize) : base(parent)
        {
            this.localCenterPosition = localCenter;
            this.worldSize = worldSize;
        }

        public override bool PointIsInside(Vector worldPoint)
        {
            // This negates Rect's inclusive test, so a point exactly on an edge is not inside.
            return !(worldPoint.x >= topLeft.x && worldPoint.x <= bottomRight.x && worldPoint.y >= topLeft.y && worldPoint.y <= bottomRight.y);
        }

        /// <summary>
        /// The result is correct only when min &lt;= max, which holds while worldSize is not
        /// negative.
        /// </summary>
        static float Clamp(float min, float max, float value)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        public Vector Clamp(Vector worldPoint)
        {
            // Each axis is clamped separately, so a point inside the box comes back unchanged.
            return new Vector(Clamp(topLeft.x, bottomRight.x, worldPoint.x), Clamp(topLeft.y, bottomRight.y, worldPoint.y));
        }

        public override void DrawOnScreen(Graphics graphics, Pen pen)
        {
            Vector topleft = Camera.WorldPosToScreen(topLeft);
            Vector size = Camera.WorldSizeToScreen(worldSize);

            graphics.DrawRectangle(pen, topleft.x, topleft.y, size.x, size.y);
        }

        public override string ToString()
        {
            return "Inverse Rect " + worldCenterPosition + ", " + worldSize;
        }

        /// <summary>
        /// Get the normal vector of the collider if a collision is to happen
        /// </summary>
        /// <param name="worldPoint">Position of the contact</param>
        /// <returns>Normal Vector</returns>
        public override Vector NormalVector(Vector worldPoint)
        {
            Vector relativePos = worldPoint - worldCenterPosition;

            // Picks the axis on which the point is farther out relative to the box size, and a tie
            // goes to y. Size (4,2) and offset (1.5,0.5) give 0.375 > 0.25, so x wins.
            if (Math.Abs(relativePos.x) / worldSize.x > Math.Abs(relativePos.y) / worldSize.y)
            {
                // Points back toward the center, the opposite of Rect.NormalVector, so an offset
                // of x 1.5 gives Vector.Left.
                if (relativePos.x < 0) return Vector.Right;
                return Vector.Left;
            }

            if (relativePos.y < 0) return Vector.Down;
            return Vector.Up;
        }

        public override float StepLength()
        {
            // Half the shorter side: size (4,2) gives 1.
            return Math.Min(worldSize.x, worldSize.y) * 0.5f;
        }

        public override Vector GetWorldCenter()
        {
            return worldCenterPosition;
        }
    }
}
