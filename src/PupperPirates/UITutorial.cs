/*
 * Draws a two-page tutorial panel that is visible from the start. Its constructor sets
 * Engine.TimeScale to 0, which pauses game time until Close sets it back to 1. Next and Previous
 * move an index through the texts array, and FrameUpdate disables whichever button would move past
 * either end. The constructor ends by calling Next to show the first page.
 */
using GameEngine;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PupperPirates
{
    class UITutorial : UIImage
    {
        string[] texts;
        int index;

        UIText uiText;
        UIButton uiNextButton;
        UIButton uiPreviousButton;
        UIButton uiCloseButton;

        public UITutorial() : base(Resources.GetImage("UI/panel 4.png"), new Vector(450,520), Vector.Zero)
        {
            enabled = true;

            texts = new string[2];

            texts[0] = "You play as the brave (self-appointed) Captain Woofers, who isa about to embark (hæhæ) on a quest to defeat the evil pirate captain known as the Fat Cat, who has taken over your home. Before you journey to the island you must first acquire a better ship and upgrade it sufficiently. Luckily for you, your friends at your temporary home are eager to help you! \n\nYour journey may be rough and your enemies tough, but through it all you must remember the answer to this question: Who’s a good pupper pirate?";

            texts[1] = "Land controls:\nMovement - WASD\nDrink Potion - R\nSwitch weapon - Q\nShoot - Click\n\nOcean Movement:\nChange speed - W, S\nTurn - A, D\nShoot - Click, Space";

            // Game time stays at zero until Close runs, and Close sets it to exactly 1.
            Engine.TimeScale = 0;

            uiNextButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(110, 50), Vector.Zero);
            uiNextButton.text.text = "Next";
            uiNextButton.text.fontSize = 12;

            uiPreviousButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(110, 50), Vector.Zero);
            uiPreviousButton.text.text = "Previous";
            uiPreviousButton.text.fontSize = 12;

            uiCloseButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(110, 50), Vector.Zero);
            uiCloseButton.text.text = "Close";
            uiCloseButton.text.fontSize = 12;

            uiText = new UIText("", 12, Vector.One);
            // Leaves a margin of 25 pixels on the right and 100 pixels at the bottom, which keeps
            // the button row clear.
            uiText.size = new Vector(size.x - 25, size.y - 100);
            // Starts one before the first page so that the constructor's call to Next lands on
            // page 0.
            index = -1;

            uiNextButton.onClick += Next;
            uiPreviousButton.onClick += Previous;
            uiCloseButton.onClick += Close;

            Next();
        }
        public void Next()
        { 
            // Index is clamped to the last page. Previous clamps it at 0, so extra clicks never go
            // out of range.
            index = Math.Min(index + 1, texts.Length - 1);
            uiText.text = texts[index];
        }
        public void Previous()
        {
            // Clamped at 0 to match the upper clamp in Next.
            index = Math.Max(index -1, 0);
            uiText.text = texts[index];
        }
        public void Close()
        {
            enabled = false;
            // Restores normal speed, which lets the game run after the tutorial.
            Engine.TimeScale = 1;
        }
        public override void FrameUpdate()
        {
            base.FrameUpdate();

            // Centers the panel horizontally, 50 pixels from the top: with a width of 1280, x is
            // 640 - 225 = 415.
            position = new Vector(Engine.Window.Size.Width/2 - size.x/2, 50);
            // All three buttons share one row 445 pixels below the panel's top, with Previous at
            // the left, Close in the middle and Next at the right.
            uiNextButton.position = position + new Vector(size.x - uiNextButton.size.x - 20, size.y - uiNextButton.size.y - 25);
            uiPreviousButton.position = position + new Vector(20, size.y - uiNextButton.size.y - 25);
            uiCloseButton.position = position + new Vector(size.x / 2 - uiCloseButton.size.x / 2, size.y - uiNextButton.size.y - 25);
            uiText.position = position + new Vector(25,25);

            // On page 0 only Next is enabled, and on the last page only Previous, so with two
            // pages exactly one of them is usable.
            uiPreviousButton.enabled = index > 0;
            uiNextButton.enabled = index < texts.Length - 1;

            uiNextButton.FrameUpdate();
            uiPreviousButton.FrameUpdate();
            uiCloseButton.FrameUpdate();
            uiText.FrameUpdate();
        }
        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);
            uiNextButton.Draw(graphics);
            uiPreviousButton.Draw(graphics);
            uiCloseButton.Draw(graphics);
            uiText.Draw(graphics);
        }
    }
}
