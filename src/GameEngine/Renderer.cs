using System.Drawing;

namespace GameEngine
{
    /// <summary>
    /// Draws the object's current image centred on its position, sized and rotated through the
    /// camera, and its collision shapes when physics.showPhysicsBox is on.
    /// </summary>
    class Renderer : Component
    {
        /// <summary>
        /// Set whenever a layer changes; the scene re-sorts its objects and clears it.
        /// </summary>
        public static bool layerChanged = true;

        Layers layer = Layers.Object;
        public Layers Layer
        {
            get { return layer; }
            set
            {
                layer = value;
                layerChanged = true;
            }
        }

        public Renderer(GameObject gameObject) : base(gameObject, true) { }

        public void Render(Graphics graphics)
        {
            Transform transform = gameObject.transform;
            Image image = gameObject.animation.CurrentImage;
            if (image != null)
            {
                Vector center = Camera.WorldPosToScreen(transform.Position);
                Vector size = Camera.WorldSizeToScreen(transform.Size);

                graphics.TranslateTransform(center.x, center.y);
                graphics.RotateTransform(transform.rotation);
                graphics.DrawImage(image, -size.x / 2, -size.y / 2, size.x, size.y);
                graphics.ResetTransform();
            }

            if (gameObject.physics.showPhysicsBox)
            {
                foreach (Shape shape in gameObject.physics.collisionBoxes)
                {
                    shape.DrawOnScreen(graphics, Pens.Red);
                }
            }
        }
    }
}
