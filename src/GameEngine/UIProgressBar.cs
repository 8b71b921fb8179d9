/*
 * Draws a progress bar from a background image, a fill image whose width follows a clamped 0-to-1
 * fill amount, and text centred on the bar. Setting FillAmount resizes the fill width at once,
 * while FrameUpdate copies the bar's enabled flag, position and height onto its parts each frame.
 * Draw then paints background, fill and text in that order, so the text sits on top.
 */
using System.Drawing;

namespace GameEngine {
    class UIProgressBar:UI {
        protected UIImage backgroundImage;
        protected UIImage fillImage;
        protected UIText fillText;
        private float fillAmount;
        public float FillAmount {
            get {
                return fillAmount; 
            }
            set {
                fillAmount = value;
                // Clamps to the 0-to-1 range before scaling: with size.x 200, a value of 1.5 gives
                // a fill width of 200 and 0.25 gives 50.
                fillAmount = System.Math.Min(1, fillAmount);
                fillAmount = System.Math.Max(0, fillAmount);
                fillImage.size.x = size.x * fillAmount;
            }
        }

        public Vector position;
        public Vector size;

        public UIProgressBar(Image backgroundImage, Image fillImage, string fillText,float fillAmount, Vector position, Vector size,int textSize) {
            this.backgroundImage = new UIImage(backgroundImage, size, position);
            this.fillImage = new UIImage(fillImage, size, position);
            this.fillText = new UIText(fillText, textSize, position);
            this.fillText.format.Alignment = StringAlignment.Center;
            this.fillText.format.LineAlignment = StringAlignment.Center;
            this.position = position;
            this.size = size;
            // Runs after size is stored, since the setter reads size.x to set the initial fill
            // width.
            FillAmount = fillAmount;

        }

        public override void Draw(Graphics graphics) {
            backgroundImage.Draw(graphics);
            fillImage.Draw(graphics);
            fillText.Draw(graphics);
        }

        public override void FrameUpdate() {
            fillImage.enabled = enabled;
            fillImage.position = position;
            backgroundImage.enabled = enabled;
            backgroundImage.position = position;
            backgroundImage.size = size;
            // Keeps the width set by FillAmount and only follows the bar's height.
            fillImage.size = new Vector(fillImage.size.x, size.y);
            // The text has no box size, so its centre alignment centres it on this midpoint of the
            // bar.
            fillText.position = position + size / 2;
            
        }
    }
}
