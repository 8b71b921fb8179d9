/*
 * Draws a quest panel that starts hidden and is shown or hidden through the static Toggle. Each
 * frame it centers itself at the top of the window and refills the description from
 * Quest.UpdateQuestText. Close hides the panel, and Abandon calls Quest.AbandonQuest.
 */
using System.Drawing;
using GameEngine;

namespace PupperPirates
{
    class UIQuestMenu : UIImage
    {
        UIButton closeButton;
        UIButton abandonButton;

        UIText title;
        UIText description;

        /// <summary>
        /// Set by the constructor, and Toggle dereferences it, so the panel must exist before
        /// Toggle is used.
        /// </summary>
        static UIQuestMenu i;
        public static UIQuestMenu I => i;

        public UIQuestMenu() : base(Resources.GetImage("UI/panel 2.png"), new Vector(350,180), Vector.Zero)
        {
            i = this;

            enabled = false;

            title = new UIText("Active Quest", 18, Vector.Zero);
            title.format.Alignment = StringAlignment.Center;
            title.format.LineAlignment = StringAlignment.Center;
            description = new UIText("Quest description goes here", 12, Vector.Zero);
            description.format.Alignment = StringAlignment.Center;
            description.format.LineAlignment = StringAlignment.Center;

            closeButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(62, 32), Vector.Zero);
            closeButton.text.text = "Close";
            closeButton.text.fontSize = 12;

            abandonButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(120, 32), Vector.Zero);
            abandonButton.text.text = "Abandon";
            abandonButton.text.fontSize = 12;

            closeButton.onClick += Close;
            abandonButton.onClick += AbandonQuest;
        }
        
        void Close()
        {
            Audio.OneOffSound("toggleUI");
            enabled = false;
        }
        public static void Toggle()
        {
            // Toggling also closes the item pop-ups, so they do not stay on top of the panel.
            i.enabled = !i.enabled;
            UIItemRightClickMenu.Close();
            UIItemHoverMenu.Close();
        }
        void AbandonQuest()
        {
            Audio.OneOffSound("toggleUI");
            // The panel stays open after abandoning, and the description shows the new quest text
            // on the next update.
            Quest.AbandonQuest();
        }
        public override void FrameUpdate()
        {
            base.FrameUpdate();
            // Centers the panel horizontally at the top: with a width of 1280, x is 640 - 175 =
            // 465.
            position = new Vector(Engine.Window.Width / 2 - size.x / 2, 0);

            title.position = new Vector(position.x + size.x / 2, position.y + 30);
            title.FrameUpdate();

            description.position = new Vector(position.x + 15, position.y + 50);
            description.size = new Vector(size.x - 30, 70);
            description.FrameUpdate();

            // Close sits 50 pixels left of center and Abandon 50 pixels right, both 18 pixels
            // above the bottom. With x 465, Close starts at 559 and Abandon at 630.
            closeButton.position = new Vector(position.x + size.x / 2 - closeButton.size.x/2 - 50, position.y + size.y - closeButton.size.y - 18);
            closeButton.FrameUpdate();

            abandonButton.position = new Vector(position.x + size.x / 2 - abandonButton.size.x/2 + 50, position.y + size.y - abandonButton.size.y - 18);
            abandonButton.FrameUpdate();


            description.text = Quest.UpdateQuestText();
        }
        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);
            title.Draw(graphics);
            description.Draw(graphics);
            closeButton.Draw(graphics);
            abandonButton.Draw(graphics);
        }
    }
}
