/*
 * Draws a 40x40 inventory slot with an item's picture stretched to fill it. FrameUpdate detects
 * hover itself by comparing this frame's mouse test with the last one: it calls OnMouseHover once
 * on entry and OnMouseExit once on leaving, and it calls OnClick on every frame the mouse button
 * reads as down over the slot. Hovering builds a stat summary for the hover menu. Clicking opens
 * the right-click menu for the slot's item.
 */
using System;
using System.Drawing;
using System.Linq;
using GameEngine;

namespace PupperPirates
{
    class UIItemSlot : UIImage
    {
        Item item;
        UIImage itemImage;

        public bool useRightClickMenu;
        public bool useHoverInfo;
        
        bool hovered;
        public UIItemSlot(Vector position, bool useRightClickMenu = true, bool useHoverInfo = true) : base(Resources.GetImage("UI/panel 1.png"), new Vector(40, 40), position)
        {
            itemImage = new UIImage(null, Vector.Zero, Vector.Zero);
            this.useRightClickMenu = useRightClickMenu;
            this.useHoverInfo = useHoverInfo;
        }
        public void SetItem(Item item)
        {
            this.item = item;
            if (this.item != null)
            {
                // Only the animation frame current at this moment is copied, so the picture
                // changes only when SetItem is called again.
                itemImage.image = this.item.animation.CurrentImage;
            }
            else
            {
                itemImage.image = null;
            }
        }
        public override void FrameUpdate()
        {
            base.FrameUpdate();
            itemImage.position = position;
            itemImage.size = size;

            Vector mousePosition = Input.MousePosition();
            Rectangle rect = new Rectangle((int)position.x, (int)position.y, (int)size.x, (int)size.y);
            // Keeping the previous state turns the per-frame test into single enter and exit
            // events.
            bool prvHoverState = hovered;
            hovered = rect.Contains((int)mousePosition.x, (int)mousePosition.y);
            if (hovered)
            {
                if (!prvHoverState)
                {
                    OnMouseHover();
                }
                // This can fire on many frames in a row, and OnClick's isActive check keeps a held
                // button from reopening the menu each frame.
                if (Input.Mouse())
                {
                    OnClick();
                }
            }
            else if (prvHoverState)
            {
                OnMouseExit();
            }
        }
        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);
            itemImage.Draw(graphics);
        }

        public override void OnMouseExit()
        {
            UIItemHoverMenu.Close();
        }
        public override void OnMouseHover()
        {
            if (useHoverInfo && item != null)
            {
                string text = "";
                // Gear lists only non-zero stats. Luck and heal are fractions shown as
                // percentages, so a luck of 0.15 shows as 15%.
                if(item is Gear)
                {
                    Gear gear = item as Gear;

                    if (gear.Health != 0)
                    {
                        text += $"Health: {Math.Round(gear.Health)}{Environment.NewLine}";
                    }
                    if (gear.Speed != 0)
                    {
                        text += $"Speed: {Math.Round(gear.Speed)}{Environment.NewLine}";
                    }
                    if (gear.Luck != 0)
                    {
                        text += $"Luck: {Math.Round(gear.Luck * 100)}%{Environment.NewLine}";
                    }
                    if (gear.PotionSlots != 0)
                    {
                        text += $"Potion Slots: {gear.PotionSlots}{Environment.NewLine}";
                    }
                    if (gear.PotionHealModifier != 0)
                    {
                        // The heal line has no newline because it is the last gear line.
                        text += $"Heal: {Math.Round(gear.PotionHealModifier * 100)}%";
                    }
                }
                else if (item is Weapon)
                {
                    Weapon weapon = item as Weapon;

                    // Weapons always show all three stats, even at zero.
                    text += $"Damage: {Math.Round(weapon.Damage)}{Environment.NewLine}";
                    text += $"FireDelay: {Math.Round(weapon.FireDelay)}{Environment.NewLine}";
                    text += $"Range: {Math.Round(weapon.Range)}{Environment.NewLine}";
                }
                // Any other item type gets just its name with empty text.
                UIItemHoverMenu.Setup(item.ItemName, text);
            }
        }
        public override void OnClick()
        {
            // The isActive check stops a second click from moving an open menu to another item.
            if (useRightClickMenu && item != null && UIItemRightClickMenu.isActive == false)
            {
                UIItemRightClickMenu.Setup(Input.MousePosition(), item);
            }
        }
    }
}
