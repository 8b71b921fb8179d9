/*
 * Draws a string at a point or inside a box, with a font family loaded from a resource file. Each
 * Draw call builds the font and brush and disposes of them before returning.
 */
using System.Drawing;
using System.Drawing.Text;

namespace GameEngine {
    class UIText:UI {
        public string text;
        public Vector position;
        public Vector size;
        public int fontSize;
        public FontFamily fontFamily;
        public Color color;
        public StringFormat format;
        public float SizeScale = 1;
        public UIText(string text,int fontSize, Vector position) {
            this.text = text;
            this.fontSize = fontSize;
            color = Color.Black;
            fontFamily = Resources.GetFontFamily("Primitive.ttf");
            this.position = position;
            format = new StringFormat();
        }

        public override void Draw(Graphics graphics) {
            // The font size is fontSize times SizeScale: 12 with a scale of 1.5 gives 18.
            using(Font font = new Font(fontFamily, fontSize*SizeScale, FontStyle.Regular))
            using(SolidBrush brush = new SolidBrush(color)) {
                // A non-zero size lays the text out inside a rectangle whose coordinates are
                // truncated to whole pixels; otherwise the text starts from the position point.
                if(size != Vector.Zero) {
                    graphics.DrawString(text, font, brush, new Rectangle((int)position.x, (int)position.y, (int)size.x, (int)size.y),format);
                } else {
                    graphics.DrawString(text,font,brush,position.x,position.y,format);
                }
            }
        }
    }
}
