/*
 * Shows a 30-pixel potion icon at (15, 45) with an "x N" label 30 pixels to its right, where N is
 * read from PlayerDog.CurrentPotionCount on every frame.
 */
using System.Drawing;
using GameEngine;

namespace PupperPirates
{
    class UIPotionCount : UIImage
    {
        UIText countText;

        public UIPotionCount() : base(Resources.GetImage("Items/potion.png"), Vector.One * 30, new Vector(15, 45))
        {
            countText = new UIText("Potion Count", 12, Vector.Zero);
        }
        public override void FrameUpdate()
        {
            base.FrameUpdate();

            countText.FrameUpdate();
            countText.position = position + new Vector(30, 5);
            countText.text = "x " + PlayerDog.CurrentPotionCount.ToString();
        }
        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);
            countText.Draw(graphics);
        }
    }
}
