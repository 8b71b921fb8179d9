/*
 * Shows the ship's speed as one of three images at (15, 45). Each frame it picks the image from
 * PlayerShip.CurrentSpeedMode.
 */
using System.Drawing;
using GameEngine;

namespace PupperPirates
{
    class UISpeedModeIndicator : UIImage
    {
        Image[] speedModeImages;
        public UISpeedModeIndicator() : base(null, new Vector(115, 23), new Vector(15,45))
        {
            speedModeImages = new Image[3];
            speedModeImages[0] = Resources.GetImage("Ships/ShipSpeed1.png");
            speedModeImages[1] = Resources.GetImage("Ships/ShipSpeed2.png");
            speedModeImages[2] = Resources.GetImage("Ships/ShipSpeed3.png");
        }
        public override void FrameUpdate()
        {
            // Slow, Medium and Fast map to images 0, 1 and 2. Any other value keeps the image from
            // before.
            switch (PlayerShip.CurrentSpeedMode)
            {
                case ShipSpeedMode.Slow:
                    image = speedModeImages[0];
                    break;
                case ShipSpeedMode.Medium:
                    image = speedModeImages[1];
                    break;
                case ShipSpeedMode.Fast:
                    image = speedModeImages[2];
                    break;
            }
        }
    }
}
