/*
 * Axis-aligned box collider placed by a local center plus the parent position, with corners
 * derived from a full size; parent scale and rotation neither move nor resize it. Geometry reads
 * topLeft and bottomRight for its overlap tests and calls Clamp to find the point of the box
 * nearest a circle center. InverseRect repeats this layout with an inverted inside test and
 * normal.
 */
using System;
using System.Drawing;

namespace GameEngine
{
    class Rect : Shape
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

        public Rect(Transform parent, Vector localCenter, Vector worldSize) : base(parent)
        {
            this.localCenterPosition = localCenter;
            this.worldSize = worldSize;            
        }

        public override bool PointIsInside(Vector worldPoint)
        {
            // Inclusive on all four edges, so a point on the boundary counts as inside.
            return worldPoint.x >= topLeft.x && worldPoint.x <= bottomRight.x && worldPoint.y >= topLeft.y && worldPoint.y <= bottomRight.y;
        }

        static float Clamp(float min, float max, float value)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        public Vector Clamp(Vector worldPoint)
        {
            // Returns the nearest point of the box, clamped per axis: box (0,0)-(4,2) and point
            // (6,-1) give (4,0). Geometry's rect-circle test compares the circle center's distance
            // to this point with the radius.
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
            return "Rect " + worldCenterPosition + ", " + worldSize;
        }

        /// <summary>
        /// Get the normal vector of the collider if a collision is to happen
        /// </summary>
        /// <param name="worldPoint">Position of the contact</param>
        /// <returns>Normal Vector</returns>
        public override Vector NormalVector(Vector worldPoint)
        {
            Vector relativePos = worldPoint - worldCenterPosition;

            // Chooses the axis on which the point lies farther out relative to the box size, and a
            // tie falls through to y. Size (4,2) and offset (1.5,0.5) give 0.375 > 0.25, so x is
            // chosen.
            if(Math.Abs(relativePos.x) / worldSize.x > Math.Abs(relativePos.y) / worldSize.y)
            {
                // Points outward from the box on the chosen axis: a negative offset gives
                // Vector.Left and a positive one gives Vector.Right.
                if (relativePos.x < 0) return Vector.Left;
                return Vector.Right;
            }
            
            if (relativePos.y < 0) return Vector.Up;
            return Vector.Down;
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
