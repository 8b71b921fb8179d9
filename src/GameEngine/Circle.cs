using System.Drawing;

namespace GameEngine
{
    /// <summary>
    /// Solid region is everything inside the circle, the twin of InverseCircle. worldRadius is in
    /// world units and is not scaled by the parent.
    /// </summary>
    class Circle : Shape
    {
        public Vector localCenter;
        public float worldRadius;

        public Vector worldCenter
        {
            get
            {
                // Scale, then rotate, then translate, as in InverseCircle.
                Vector output = localCenter;
                output *= parent.Size;
                output.Rotate(parent.rotation);
                output += parent.Position;

                return output;
            }
        }

        public Circle(Transform parent, Vector localCenter, float worldRadius) : base(parent)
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
            return (worldPoint - worldCenter).MagnitudeSqr <= worldRadius * worldRadius;
        }

        public override float StepLength()
        {
            return worldRadius;
        }

        public override string ToString()
        {
            return "Circle " + worldCenter + ", R=" + worldRadius;
        }

        public override Vector NormalVector(Vector worldPoint)
        {
            // Points from the center out toward the contact. It is not normalized.
            return worldPoint - worldCenter;
        }

        public override Vector GetWorldCenter()
        {
            return worldCenter;
        }
    }
}
