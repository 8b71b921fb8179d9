using System.Drawing;
using GameEngine;

namespace PupperPirates
{
    /// <summary>
    /// The dog's two weapons side by side below the potion count, refreshed each frame from
    /// PlayerDog.I.GetAllWeapons(); the slot frame sits around the selected one.
    /// </summary>
    class UIWeaponsIndicator : UIImage
    {
        UIImage[] weaponImages;

        public UIWeaponsIndicator() : base(Resources.GetImage("UI/panel 1.png"), Vector.One * 40, new Vector(15, 80))
        {
            weaponImages = new UIImage[2];
            weaponImages[0] = new UIImage(null, Vector.One * 30, new Vector(20, 85));
            weaponImages[1] = new UIImage(null, Vector.One * 30, new Vector(65, 85));
        }
        public override void FrameUpdate()
        {
            base.FrameUpdate();

            // The second slot is empty until a second weapon is equipped.
            Weapon[] weapons = PlayerDog.I.GetAllWeapons();
            for (int i = 0; i < weaponImages.Length; i++)
            {
                weaponImages[i].image = weapons[i] == null ? null : weapons[i].animation.CurrentImage;
            }
            position = weaponImages[PlayerDog.SelectedWeaponIndex].position - Vector.One * 5;
        }
        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);
            foreach (UIImage weaponImage in weaponImages)
            {
                weaponImage.Draw(graphics);
            }
        }
    }
}
