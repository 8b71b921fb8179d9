/*
 * Shows a small pop-up with Equip and Drop buttons for one inventory item. The constructor stores
 * the instance in the static field I, so it must run before any static call, since Setup, Show and
 * Close all dereference I. Setup centers the panel on a point and records the item. Equip moves
 * the item into the matching gear or weapon slot and puts any piece it replaces back into the
 * inventory. Drop takes the item out and places it near the player. Each frame the menu closes
 * itself if the mouse is outside its rectangle.
 */
using System;
using System.Drawing;
using System.Linq;
using GameEngine;

namespace PupperPirates
{
    class UIItemRightClickMenu : UIImage
    {
        /// <summary>
        /// Points at the most recently constructed menu, and every static method acts on it.
        /// </summary>
        static UIItemRightClickMenu I;
        UIButton equipButton;
        UIButton dropButton;
        Item item;

        /// <summary>
        /// Mirrors whether the menu is showing, so callers can check it without an instance.
        /// </summary>
        public static bool isActive;

        public UIItemRightClickMenu() : base(Resources.GetImage("UI/panel 2.png"), new Vector(100, 75), Vector.Zero)
        {
            equipButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(100, 36), Vector.Zero);
            equipButton.text.text = "Equip";
            equipButton.text.fontSize = 12;

            dropButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(100, 39), Vector.Zero);
            dropButton.text.text = "Drop";
            dropButton.text.fontSize = 12;

            enabled = false;
            I = this;
            Layer = UILayers.Hover;

            dropButton.onClick += ClickDropButton;
            equipButton.onClick += ClickEquipButton;
        }
        public static void Setup(Vector position, Item item)
        {
            // Show runs before positioning, so the buttons are enabled and the sound plays even
            // when a menu is already open.
            Show();
            // Centers the panel on the given point: with size 100x75 and a point at (400, 300),
            // the top-left becomes (350, 262.5), so the mouse starts inside and FrameUpdate does
            // not close it at once.
            I.position = position - I.size / 2;
            I.item = item;
        }
        public static void Close()
        {
            I.enabled = false;
            I.equipButton.enabled = false;
            I.dropButton.enabled = false;
            isActive = false;
        }
        public static void Show()
        {
            I.enabled = true;
            I.equipButton.enabled = true;
            I.dropButton.enabled = true;
            isActive = true;
            Audio.OneOffSound("toggleUI");
        }
        public void ClickEquipButton()
        {
            // if item is of type ...
            if (item is GearHat)
            {
                Audio.OneOffSound("gearEquip");
                // The new piece leaves the inventory before the old one is added back, so the two
                // trade places.
                PlayerDog.I.RemoveItemFromInv(item);
                if (PlayerDog.I.PlayerGearHat != null) {
                    PlayerDog.I.AddItemToInv(PlayerDog.I.PlayerGearHat);
                }
                // The health ratio is taken before the hat changes and applied after, so the
                // player keeps the same fraction if the maximum changes: 50 of 100 gives 0.5, and
                // a new maximum of 120 gives 60.
                float percentage = PlayerDog.CurrentHealth / PlayerDog.MaxHealth;
                PlayerDog.I.PlayerGearHat = item as GearHat;
                PlayerDog.CurrentHealth = PlayerDog.MaxHealth * percentage;
            }
            else if (item is GearBelt)
            {
                Audio.OneOffSound("gearEquip");
                PlayerDog.I.RemoveItemFromInv(item);
                if (PlayerDog.I.PlayerGearBelt != null)
                {
                    PlayerDog.I.AddItemToInv(PlayerDog.I.PlayerGearBelt);
                }
                PlayerDog.I.PlayerGearBelt = item as GearBelt;
            }
            else if (item is GearBoots)
            {
                Audio.OneOffSound("gearEquip");
                PlayerDog.I.RemoveItemFromInv(item);
                if (PlayerDog.I.PlayerGearBoots != null)
                {
                    PlayerDog.I.AddItemToInv(PlayerDog.I.PlayerGearBoots);
                }
                PlayerDog.I.PlayerGearBoots = item as GearBoots;
            }
            else if (item is GearCollar)
            {
                Audio.OneOffSound("gearEquip");
                PlayerDog.I.RemoveItemFromInv(item);
                if (PlayerDog.I.PlayerGearCollar != null)
                {
                    PlayerDog.I.AddItemToInv(PlayerDog.I.PlayerGearCollar);
                }
                PlayerDog.I.PlayerGearCollar = item as GearCollar;
            }
            else if (item is Weapon)
            {
                Audio.OneOffSound("gearEquip");
                PlayerDog.I.RemoveItemFromInv(item);
                // SetWeapon hands back the weapon it replaced, which is null when none was held.
                Weapon old = PlayerDog.I.SetWeapon(item as Weapon);
                if (old != null)
                {
                    PlayerDog.I.AddItemToInv(old);
                }
            }
            // Every path closes the menu, including items that match none of the gear or weapon
            // types.
            Close();
        }
        public void ClickDropButton()
        {
            PlayerDog.I.RemoveItemFromInv(item);
            item.Drop();
            item.RandomSpawnLocation(PlayerDog.Position, 2, 3);
            Close();
        }
        public override void FrameUpdate()
        {
            base.FrameUpdate();

            Vector mousePosition = Input.MousePosition();
            // Equip sits at the panel's top and Drop 35 pixels lower, so the two stack inside the
            // 75-pixel-high panel.
            equipButton.position = position;
            equipButton.FrameUpdate();

            dropButton.position = position + new Vector(0, 35);
            dropButton.FrameUpdate();

            Rectangle rect = new Rectangle((int)position.x, (int)position.y, (int)size.x, (int)size.y);
            // Any frame with the mouse outside the panel closes it, so moving off the menu
            // dismisses it.
            if (!rect.Contains( (int)mousePosition.x, (int)mousePosition.y))
            {
                Close();
            }


        }
        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);
            equipButton.Draw(graphics);
            dropButton.Draw(graphics);

        }
    }
}
