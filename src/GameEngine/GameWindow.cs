using System.Drawing;
using System.Windows.Forms;

namespace GameEngine
{
    /// <summary>
    /// The double-buffered 1280x720 game window; each paint is one engine frame.
    /// </summary>
    public class GameWindow : Form
    {
        public GameWindow()
        {
            Text = "Pupper Pirates";
            Size = new Size(1280, 720);
            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Engine.FrameUpdate(e.Graphics);
        }
    }
}
