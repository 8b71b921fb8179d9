/*
 * Clickable image with a centered text label. Each frame, FrameUpdate positions the label,
 * hit-tests the mouse against the drawn image and may fire onClick; Scene then calls Draw. The
 * scale grows or shrinks both the image and the label around the button center.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GameEngine
{
    class UIButton : UI
    {
        public Image image;
        public Vector position;
        public Vector size;

        public readonly UIText text;
        public float scale;

        bool lastFrameHovered;
        public System.Action onClick;

        public UIButton(Image image, Vector size, Vector position) : base()
        {
            this.image = image;
            this.size = size;
            this.position = position;

            this.text = new UIText("", 16, position);
            this.scale = 1;

            // Centering on both axes makes the label's position its middle point.
            this.text.format.Alignment = StringAlignment.Center;
            this.text.format.LineAlignment = StringAlignment.Center;
        }


        public override void Draw(Graphics graphics)
        {
            if (!enabled) return;

            // Keeps the scaled image centered on the unscaled box: position (100,50), size (40,20)
            // and scale 1.5 give (90,45) and a 60x30 image.
            Vector imagePos = position + size * 0.5f - size * scale * 0.5f;

            graphics.DrawImage(this.image, imagePos.x, imagePos.y, (int)(size.x * scale), (int)(size.y * scale));
            text.Draw(graphics);
        }

        public override void FrameUpdate()
        {
            if (!enabled) return;

            text.position = position + size * 0.5f;

            Vector mousePos = Input.MousePosition();

            // The hit box is the drawn image, scaled around the button center as in Draw.
            Vector imagePos = position + size * 0.5f - size * scale * 0.5f;
            Rectangle rect = new Rectangle((int)imagePos.x, (int)imagePos.y, (int)(size.x * scale), (int)(size.y * scale));

            bool mouseHovered = rect.Contains((int)mousePos.x, (int)mousePos.y);

            // Input.MouseDown holds only on the frame the left button went down, and is false when
            // the window is unfocused, so a held click fires once.
            if(mouseHovered && Input.MouseDown())
            {
                if(onClick != null) onClick();
            }

            this.lastFrameHovered = mouseHovered;

            this.text.SizeScale = scale;
        }
    }
}
