/*
 * Models the region outside a circle as a collider: a point is inside the shape only beyond the
 * radius. The center follows the parent transform, but the radius is used as given, so scaling the
 * parent never resizes it.
 */
using System.Drawing;

namespace GameEngine
{
    class InverseCircle : Shape
    {
        public Vector localCenter;
        public float worldRadius;

        public Vector worldCenter
        {
            get
            {
                // The local center is scaled by the parent size, rotated by the parent rotation,
                // then offset by the parent position, in that order.
                Vector output = localCenter;
                output *= parent.Size;
                output.Rotate(parent.rotation);
                output += parent.Position;

                return output;
            }
        }

        public InverseCircle(Transform parent, Vector localCenter, float worldRadius) : base(parent)
        {
            this.localCenter = localCenter;
            this.worldRadius = worldRadius;
        }

        public override void DrawOnScreen(Graphics graphics, Pen pen)
        {
            Vector screenCenter = Camera.WorldPosToScreen(worldCenter);
            int screenRadius = (int)Camera.WorldSizeToScreen(worldRadius);

            graphics.DrawEllipse(pen, (int)screenCenter.x - screenRadius, (int)screenCenter.y - screenRadius, screenRadius * 2, screenRadius * 2);
        }

        public override bool PointIsInside(Vector worldPoint)
        {
            // Strict comparison: center (0,0), radius 5 and point (3,4) give 25 > 25, which is
            // false, so points on the circle are not inside.
            return (worldPoint - worldCenter).MagnitudeSqr > worldRadius * worldRadius;
        }

        public override float StepLength()
        {
            return worldRadius;
        }

        public override string ToString()
        {
            return "Inverse Circle " + worldCenter + ", R=" + worldRadius;
        }

        public override Vector NormalVector(Vector worldPoint)
        {
            return worldCenter - worldPoint;
        }

        public override Vector GetWorldCenter()
        {
            return worldCenter;
        }
    }
}
