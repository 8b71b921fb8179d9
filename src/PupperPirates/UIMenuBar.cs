/*
 * Lays four buttons along the window's bottom-right edge that toggle the inventory, character,
 * quest and escape menus. Each frame the buttons are placed again from the current window size, so
 * they follow resizing. The bar also polls the I, C, Escape and J keys. Both the buttons and the
 * keys go through the menus' static Toggle methods.
 */
using GameEngine;
using System.Drawing;
using System.Windows.Forms;

namespace PupperPirates
{
    class UIMenuBar : UIImage
    {
        UIButton inventoryButton;
        UIButton characterButton;
        UIButton questButton;
        UIButton menuButton;
        
        UIInventoryMenu uiInventoryMenu;
        UICharacterMenu uiCharacterMenu;
        UIQuestMenu uiQuestMenu;
        UIEscapeMenu uiEscapeMenu;

        /// <summary>
        /// The gap in pixels kept between the buttons and the window edge.
        /// </summary>
        float padding = 2;

        public UIMenuBar(UIInventoryMenu uiInventoryMenu, UICharacterMenu uiCharacterMenu, UIQuestMenu uiQuestMenu, UIEscapeMenu uiEscapeMenu) : base(null, Vector.Zero, Vector.Zero)
        {
            this.uiInventoryMenu = uiInventoryMenu;
            this.uiCharacterMenu = uiCharacterMenu;
            this.uiQuestMenu = uiQuestMenu;
            this.uiEscapeMenu = uiEscapeMenu;

            menuButton = new UIButton(Resources.GetImage(@"UI/button.png"), new Vector(110, 45), Vector.Zero);
            menuButton.text.text = "Menu [Esc]";
            menuButton.text.fontSize = 12;
            questButton = new UIButton(Resources.GetImage(@"UI/button.png"), new Vector(110, 45), Vector.Zero);
            questButton.text.text = "Quest [J]";
            questButton.text.fontSize = 12;
            characterButton = new UIButton(Resources.GetImage(@"UI/button.png"), new Vector(150, 45), Vector.Zero);
            characterButton.text.text = "Character [C]";
            characterButton.text.fontSize = 12;
            inventoryButton = new UIButton(Resources.GetImage(@"UI/button.png"), new Vector(150, 45), Vector.Zero);
            inventoryButton.text.text = "Inventory [I]";
            inventoryButton.text.fontSize = 12;

            menuButton.onClick += ToggleMenu;
            questButton.onClick += ToggleQuest;
            characterButton.onClick += ToggleCharacter;
            inventoryButton.onClick += ToggleInventory;
        }
        public override void FrameUpdate()
        {
            base.FrameUpdate();

            // The buttons run right to left: with a 1280x720 window, menu starts at x 1168, quest
            // at 1056, character at 904 and inventory at 752, all at y 673. Each gap adds another
            // padding.
            menuButton.position = position + new Vector(  Engine.Window.Width - menuButton.size.x - padding, Engine.Window.Height - menuButton.size.y - padding);
            menuButton.FrameUpdate();

            // Every button takes its y from menuButton's height, which works only while all four
            // are 45 pixels high.
            questButton.position = position + new Vector(Engine.Window.Width - menuButton.size.x - questButton.size.x - padding*2, Engine.Window.Height - menuButton.size.y - padding);
            questButton.FrameUpdate();

            characterButton.position = position + new Vector(Engine.Window.Width - menuButton.size.x - questButton.size.x - characterButton.size.x - padding*3, Engine.Window.Height - menuButton.size.y - padding);
            characterButton.FrameUpdate();

            inventoryButton.position = position + new Vector(Engine.Window.Width - menuButton.size.x - questButton.size.x - characterButton.size.x - inventoryButton.size.x - padding*4, Engine.Window.Height - menuButton.size.y - padding);
            inventoryButton.FrameUpdate();

            // Key presses toggle the menus without the sound that the click handlers play.
            if (Input.KeyDown(Keys.I))
            {
                UIInventoryMenu.Toggle();
            }
            if (Input.KeyDown(Keys.C))
            {
                UICharacterMenu.Toggle();
            }
            if (Input.KeyDown(Keys.Escape))
            {
                UIEscapeMenu.Toggle();
            }
            if (Input.KeyDown(Keys.J))
            {
                UIQuestMenu.Toggle();
            }
        }
        void ToggleInventory()
        {
            UIInventoryMenu.Toggle();
            Audio.OneOffSound("toggleUI");
        }
        void ToggleCharacter()
        {
            UICharacterMenu.Toggle();
            Audio.OneOffSound("toggleUI");
        }
        void ToggleQuest()
        {
            UIQuestMenu.Toggle();
            Audio.OneOffSound("toggleUI");
        }
        void ToggleMenu()
        {
            UIEscapeMenu.Toggle();
            Audio.OneOffSound("toggleUI");
        }
        /// <summary>
        /// Only the buttons are drawn, since the bar is built with no image.
        /// </summary>
        public override void Draw(Graphics graphics)
        {
            menuButton.Draw(graphics);
            questButton.Draw(graphics);
            characterButton.Draw(graphics);
            inventoryButton.Draw(graphics);
        }
    }
}
