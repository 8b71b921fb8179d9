/*
 * Shows a 36-slot inventory grid with a coin count, anchored to the bottom-right of the window.
 * Each update lays the slots out six per row, copies PlayerDog.Inventory.Items into them by index
 * and then updates each slot. The static Toggle reaches the panel through the instance the
 * constructor stores in i.
 */
using GameEngine;
using System.Drawing;

namespace PupperPirates {
    class UIInventoryMenu : UIImage {
        public static UIInventoryMenu i;

        UIItemSlot[] slots;
        UIText currencyText;
        UIText heading;
        UIButton closeButton;

        public UIInventoryMenu() : base(Resources.GetImage("UI/panel 4.png"), new Vector(453, 450), Vector.Zero) {
            i = this;
            enabled = false;

            heading = new UIText("Inventory", 26, Vector.Zero);
            closeButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(85, 35), Vector.Zero);
            closeButton.text.text = "Close";
            closeButton.text.fontSize = 16;

            currencyText = new UIText("Currency", 18, Vector.Zero);

            // Slot i mirrors inventory item i, so Items must hold at least 36 entries.
            slots = new UIItemSlot[36];

            for (int i = 0; i < slots.Length; i++) {
                slots[i] = new UIItemSlot(Vector.Zero);
            }

            closeButton.onClick += Close;
        }

        public override void FrameUpdate() {
            base.FrameUpdate();
            // Anchored to the right window edge, 65 pixels above the bottom.
            position = new Vector(Engine.Window.Width - size.x, Engine.Window.Height - size.y - 65);

            heading.position = position + new Vector(160, 15);
            heading.FrameUpdate();

            closeButton.position = position + new Vector(285, 380);
            closeButton.FrameUpdate();

            currencyText.position = position + new Vector(60, 385);
            currencyText.FrameUpdate();
            currencyText.text = "Coins: " + PlayerDog.Coins;

            // slot counts columns 0 to 5 and wraps, while i / 6 gives the row. For i = 13 the
            // column is 1 and the row is 2, giving offset (130, 160).
            int slot = 0;
            for (int i = 0; i < slots.Length; i++) {
                slots[i].position = position + new Vector(80 + slot * 50, 60 + i / 6 * 50);
                slot++;
                if (slot >= 6) {
                    slot = 0;
                }
            }

            Inventory inv = PlayerDog.Inventory;
            for (int i = 0; i < slots.Length; i++) {
                slots[i].SetItem(inv.Items[i]);
            }

            // Slots are updated only after every item has been assigned, so each update works with
            // the current contents.
            for (int i = 0; i < slots.Length; i++) {
                slots[i].FrameUpdate();
            }
        }

        public override void Draw(Graphics graphics) {
            base.Draw(graphics);
            heading.Draw(graphics);
            closeButton.Draw(graphics);
            currencyText.Draw(graphics);

            for (int i = 0; i < slots.Length; i++) {
                slots[i].Draw(graphics);
            }
        }

        /// <summary>
        /// Flips visibility in either direction and closes both item menus.
        /// </summary>
        public static void Toggle() {
            i.enabled = !i.enabled;
            UIItemRightClickMenu.Close();
            UIItemHoverMenu.Close();
        }

        /// <summary>
        /// Closes only the right-click menu, not the hover menu, and plays the toggle sound.
        /// </summary>
        void Close() {
            Audio.OneOffSound("toggleUI", SoundType.Audio, false, 0.3f);
            enabled = false;
            UIItemRightClickMenu.Close();
        }
    }
}
