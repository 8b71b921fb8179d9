/*
 * Draws a shop panel at the left edge of the window, centered vertically. Open shows it, forces
 * the inventory open and hides the character menu. Its buttons buy one potion for potionCost
 * coins, or sell every treasure or every item and add each sale price to the player's coins.
 * Because the static Open and Close use the field i, the constructor must run first.
 */
using System.Drawing;
using GameEngine;

namespace PupperPirates
{
    class UIShop : UIImage
    {
        UIButton closeButton;
        UIButton sellTreasuresButton;
        UIButton sellItemsButton;
        UIButton buyPotionButton;

        UIText heading;

        static UIShop i;
        int potionCost;

        public UIShop() : base(Resources.GetImage("UI/panel 4.png"), new Vector(200, 280), Vector.Zero)
        {
            i = this;

            // Set before the buy button's label is built, since the label shows this price.
            potionCost = 20;

            enabled = false;

            heading = new UIText("Shop", 25, Vector.Zero);
            heading.format.Alignment = StringAlignment.Center;
            heading.format.LineAlignment = StringAlignment.Center;

            sellTreasuresButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(160, 40), Vector.Zero);
            sellTreasuresButton.text.text = "Sell All Treasure ";
            sellTreasuresButton.text.fontSize = 12;

            sellItemsButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(160, 40), Vector.Zero);
            sellItemsButton.text.text = "Sell All Items";
            sellItemsButton.text.fontSize = 12;

            buyPotionButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(160, 40), Vector.Zero);
            buyPotionButton.text.text = $"Buy Potion ({potionCost})";
            buyPotionButton.text.fontSize = 12;

            closeButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(160, 40), Vector.Zero);
            closeButton.text.text = "Close";
            closeButton.text.fontSize = 12;

            closeButton.onClick += Close;
            sellTreasuresButton.onClick += SellTreasures;
            sellItemsButton.onClick += SellItems;
            buyPotionButton.onClick += BuyPotion;
        }
        public static void Close()
        {
            Audio.OneOffSound("toggleUI");
            i.enabled = false;
        }
        public static void Open()
        {
            Audio.OneOffSound("toggleUI");
            i.enabled = true;
            // Sets the fields directly instead of calling Toggle, so the inventory ends up open
            // whatever its state was.
            UIInventoryMenu.i.enabled = true;
            UICharacterMenu.i.enabled = false;
        }
        void BuyPotion()
        {
            Audio.OneOffSound("toggleUI");

            // A potion is added only when the player is below the maximum and RemoveCoins reports
            // success. Otherwise the click just plays the sound.
            if (PlayerDog.CurrentPotionCount < PlayerDog.MaxPotionAmount)
            {
                if(PlayerDog.I.RemoveCoins(potionCost))
                {
                    PlayerDog.I.AddPotion();
                }
            }
        }
        void SellTreasures()
        {
            Audio.OneOffSound("sellAllItemsSound", SoundType.Audio, false, 0.8f);

            var sold = PlayerDog.Inventory.RemoveAllTreasureItems();

            foreach (Item item in sold)
            {
                // The int cast drops each price's fraction separately, so two items at 2.5 add 4
                // coins, not 5.
                PlayerDog.Coins += (int)item.SellPrice;
            }
        }
        void SellItems()
        {
            Audio.OneOffSound("sellAllItemsSound", SoundType.Audio, false, 0.8f);

            var sold = PlayerDog.Inventory.RemoveAllItems();

            foreach (Item item in sold)
            {
                PlayerDog.Coins += (int)item.SellPrice;
            }
        }
        public override void FrameUpdate()
        {
            closeButton.FrameUpdate();
            base.FrameUpdate();
            // Places the panel against the left edge: with a height of 720, y is 360 - 140 = 220.
            position = new Vector(0, Engine.Window.Height/2 - size.y/2);

            heading.position = position + new Vector(size.x / 2, 40);
            
            // The four buttons are 45 pixels apart. Measured from the panel's top, Buy starts at
            // 80, then 125 and 170, and Close at 215 in the 280-pixel panel.
            buyPotionButton.position = position + new Vector(size.x / 2 - buyPotionButton.size.x / 2, size.y - closeButton.size.y - 160);
            sellTreasuresButton.position = position + new Vector(size.x / 2 - sellTreasuresButton.size.x / 2, size.y - closeButton.size.y - 115);
            sellItemsButton.position = position + new Vector(size.x / 2 - sellItemsButton.size.x / 2, size.y - closeButton.size.y - 70);
            closeButton.position = position + new Vector(size.x / 2 - closeButton.size.x / 2, size.y - closeButton.size.y - 25);

            heading.FrameUpdate();
            buyPotionButton.FrameUpdate();
            sellTreasuresButton.FrameUpdate();
            sellItemsButton.FrameUpdate();
            closeButton.FrameUpdate();
        }
        public override void Draw(Graphics graphics)
        {
            base.Draw(graphics);
            heading.Draw(graphics);
            buyPotionButton.Draw(graphics);
            sellTreasuresButton.Draw(graphics);
            sellItemsButton.Draw(graphics);
            closeButton.Draw(graphics);
        }
    }
}
