/*
 * Screen image drawn at its position and size, rotated by rotation degrees about its own center.
 */
using System.Drawing;

namespace GameEngine
{
    class UIImage : UI
    {
        public Vector position;
        public Image image;

        public Vector size;
        public float rotation;

        public UIImage(Image image, Vector size, Vector position) : base()
        {
            this.position = position;
            this.image = image;
            this.size = size;
        }

        public override void Draw(Graphics graphics)
        {
            if (size.x < 1 || size.y < 1) return;
            if (image == null) return;

            Vector centerPosition = position + size * new Vector(0.5f, 0.5f);

            // Moves the origin to the center, rotates, then moves back, so the rotation pivots on
            // the image center.
            graphics.TranslateTransform(centerPosition.x, centerPosition.y);
            graphics.RotateTransform(rotation);
            graphics.TranslateTransform(-centerPosition.x, -centerPosition.y);

            graphics.DrawImage(this.image, position.x, position.y, size.x, size.y);

            // Returns the Graphics to identity so later draws are not rotated.
            graphics.ResetTransform();
        }
    }
}
