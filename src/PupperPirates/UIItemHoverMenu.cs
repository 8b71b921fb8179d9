/*
 * Shows a small tooltip panel on the hover layer that follows the mouse and shows a heading and
 * body text. Setup shows it and fills both texts, and Close hides it. Both reach the single
 * instance the constructor stores in i.
 */
using GameEngine;
using System.Drawing;

namespace PupperPirates {
    class UIItemHoverMenu : UIImage {
        static UIItemHoverMenu i;
        UIText heading;
        UIText body;

        public UIItemHoverMenu() : base(Resources.GetImage("UI/panel 2.png"), new Vector(120, 80), Vector.Zero) {
            i = this;
            Layer = UILayers.Hover;
            heading = new UIText("Stats", 8, Vector.Zero);
            heading.format.Alignment = StringAlignment.Center;

            body = new UIText("Stats content", 10, Vector.Zero);

            // Starts hidden. Hide disables the child texts as well as the panel.
            Hide();
        }

        public static void Setup(string heading, string body) {
            i.Show();

            i.body.text = body;
            i.heading.text = heading;
        }

        public void Hide() {
            enabled = false;
            heading.enabled = false;
            body.enabled = false;
        }

        public void Show() {
            enabled = true;
            heading.enabled = true;
            body.enabled = true;
        }


        public static void Close() {
            i.Hide();
        }

        public override void FrameUpdate() {
            base.FrameUpdate();

            // The panel's top-left corner follows the mouse on each update.
            i.position = Input.MousePosition();

            heading.FrameUpdate();
            // The heading is given the panel's size and centre alignment, so its text centres
            // across the panel's width.
            heading.position = position + Vector.Down * 8;
            heading.size = size;

            // Body text starts 5 pixels right of and 25 pixels below the panel's corner.
            body.position = position + new Vector(5, 25);
            body.size = size;

            heading.FrameUpdate();
        }

        public override void Draw(Graphics graphics) {
            base.Draw(graphics);
            heading.Draw(graphics);
            body.Draw(graphics);
        }
    }
}
