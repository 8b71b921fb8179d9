/*
 * Base for collision shapes tied to a parent Transform. Subclasses answer point, normal and centre
 * queries in world coordinates and draw their outline with a given pen.
 */
using System.Drawing;

namespace GameEngine
{
    /// <summary>
    /// A collision shape that follows its parent transform.
    /// </summary>
    abstract class Shape
    {
        public Transform parent;

        public Shape(Transform parent)
        {
            this.parent = parent;
        }

        public abstract bool PointIsInside(Vector worldPoint);
        public abstract void DrawOnScreen(Graphics graphics, Pen pen);
        public abstract Vector NormalVector(Vector worldPoint);
        public abstract float StepLength();
        public abstract Vector GetWorldCenter();
    }
}
