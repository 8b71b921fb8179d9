/*
 * xUnit tests of death, menus, quests, the shop and saving, driven through Game.Start, key
 * presses, Game.Click on a button field named by string and Game.Frame. A save is checked by
 * calling SaveManager.Save or the saving key, then Game.Start(false), after which each saved value
 * must be back. The escape menu test ends by launching the built game under mono and driving its
 * window with xdotool.
 */
using GameEngine;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace PupperPirates.Tests
{
    public class Menus
    {
        [Fact]
        public void J9_DeathFreezesTimeAndReloadStartsAgain()
        {
            Game.Start();
            PlayerDog.Coins = 50;
            PlayerDog.I.HitByBullet(1000);
            // The death menu is enabled at once, before any frame runs.
            Assert.True(UIDeathMenu.I.enabled);
            float time = Engine.TotalTime;
            Game.Frame(3);
            // Three frames later TotalTime hasn't moved, so death stops game time.
            Assert.Equal(time, Engine.TotalTime);

            Game.Click(UIDeathMenu.I, "reloadButton");
            Game.Frame();
            // Reload starts over: the 50 coins are gone, health is full and the hub's scene is
            // active.
            Assert.Equal(0, PlayerDog.Coins);
            Assert.Equal(PlayerDog.MaxHealth, PlayerDog.CurrentHealth);
            Assert.Same(Game.Hub.IslandScene, Engine.GetActiveScene());

            // The ship dying opens the same menu and sets TimeScale to 0.
            PlayerShip.I.HitByBullet(1000);
            Assert.True(UIDeathMenu.I.enabled);
            Assert.Equal(0, Engine.TimeScale);
        }

        [Fact]
        public void J13_InventoryShowsHoversEquipsAndDrops()
        {
            Game.Start();
            Game.DogAt(0, 10);
            Game.Press("i");
            Assert.True(UIInventoryMenu.i.enabled);
            GearHat hat = new GearHat(5), otherHat = new GearHat(1);
            PlayerDog.I.AddItemToInv(hat);
            Game.Frame();
            // After a frame the first slot shows the hat's current image.
            UIItemSlot slot = Game.Get<UIItemSlot[]>(UIInventoryMenu.i, "slots")[0];
            Assert.Same(hat.animation.CurrentImage, Game.Get<UIImage>(slot, "itemImage").image);

            // Moving the pointer 20 pixels into the slot from its position opens the hover menu
            // with the hat's name and a health line.
            Game.Pointer((int)slot.position.x + 20, (int)slot.position.y + 20);
            Game.Frame();
            UIItemHoverMenu hover = Game.World<UIItemHoverMenu>("uiItemHoverMenu");
            Assert.True(hover.enabled);
            Assert.Equal(hat.ItemName, Game.Get<UIText>(hover, "heading").text);
            Assert.Contains("Health: ", Game.Get<UIText>(hover, "body").text);

            // OnClick opens the right-click menu for that slot's item; Setup below points the menu
            // at other items without clicking.
            slot.OnClick();
            Assert.True(UIItemRightClickMenu.isActive);
            UIItemRightClickMenu menu = Game.World<UIItemRightClickMenu>("uiItemRightClickMenu");
            // Health is set to half before equipping; the assertion reads MaxHealth again
            // afterwards, so it expects half of whatever maximum follows the hat.
            PlayerDog.CurrentHealth = PlayerDog.MaxHealth / 2;
            menu.ClickEquipButton();
            Assert.Same(hat, PlayerDog.I.PlayerGearHat);
            Assert.Equal(PlayerDog.MaxHealth / 2, PlayerDog.CurrentHealth, 3);
            // Equipping takes the hat out of slot 0, leaving it empty.
            Assert.Null(PlayerDog.Inventory.Items[0]);

            PlayerDog.I.AddItemToInv(otherHat);
            UIItemRightClickMenu.Setup(Vector.Zero, otherHat);
            // Equipping the second hat swaps the first one back into slot 0.
            menu.ClickEquipButton();
            Assert.Same(otherHat, PlayerDog.I.PlayerGearHat);
            Assert.Same(hat, PlayerDog.Inventory.Items[0]);

            UIItemRightClickMenu.Setup(Vector.Zero, hat);
            // Dropping frees the slot and, after a frame, places the hat in the scene 2 to 3 units
            // from the dog.
            menu.ClickDropButton();
            Game.Frame();
            Assert.Null(PlayerDog.Inventory.Items[0]);
            Assert.Contains(hat, Game.Objects<GearHat>());
            Assert.InRange(Vector.Distance(hat.transform.Position, PlayerDog.Position), 2, 3);
        }

        [Fact]
        public void J14_CharacterMenuUpgradesAndRepairsOnlyOnTheHub()
        {
            Game.Start();
            // Pressing e at (-3, -1) opens the character menu, whose stats show 100 health at the
            // start.
            Game.DogAt(-3, -1);
            Game.Press("e");
            UICharacterMenu menu = UICharacterMenu.i;
            Assert.True(menu.enabled);
            Assert.Contains("Health: 100", Game.Get<UIText>(menu, "statsContent").text);

            // With 150 coins, two clicks end at cannon level 2 with 0 coins left.
            PlayerDog.Coins = 150;
            Game.Click(menu, "cannonUpgradeButton");
            Game.Click(menu, "cannonUpgradeButton");
            Assert.Equal(2, PlayerShip.CannonLevel);
            Assert.Equal(0, PlayerDog.Coins);

            PlayerDog.Coins = 100;
            // Losing half the ship's health makes the repair cost 25 of the 100 coins and restores
            // it to full.
            PlayerShip.I.HitByBullet(PlayerShip.MaxHealth / 2);
            Game.Frame();
            Game.Click(menu, "repairShipButton");
            Assert.Equal(75, PlayerDog.Coins);
            Assert.Equal(PlayerShip.MaxHealth, PlayerShip.CurrentHealth);

            // On island 2, away from the hub, the upgrade button is disabled, and c closes the
            // menu.
            LevelGenerator.I.Islands[2].Use();
            Game.Frame();
            Assert.False(Game.Get<UIButton>(menu, "cannonUpgradeButton").enabled);
            Game.Press("c");
            Assert.False(menu.enabled);
        }

        [Fact]
        public void J15_ShopBuysPotionsAndSellsLootButKeepsTheQuestItem()
        {
            Game.Start();
            // Pressing e at (5, -0.5) opens the shop together with the inventory.
            Game.DogAt(5, -0.5f);
            Game.Press("e");
            UIShop shop = Game.World<UIShop>("uiShop");
            Assert.True(shop.enabled && UIInventoryMenu.i.enabled);

            // From 30 coins the two clicks leave one potion and 10 coins.
            PlayerDog.Coins = 30;
            Game.Click(shop, "buyPotionButton");
            Game.Click(shop, "buyPotionButton");
            Assert.Equal(1, PlayerDog.CurrentPotionCount);
            Assert.Equal(10, PlayerDog.Coins);

            Treasure treasure = new Treasure();
            GearBoots boots = new GearBoots(1);
            QuestItem questItem = new QuestItem(false);
            foreach (Item item in new Item[] { treasure, boots, questItem }) PlayerDog.I.AddItemToInv(item);
            // The treasures button sells just the treasure; the items button then sells the boots,
            // and the quest item survives both.
            Game.Click(shop, "sellTreasuresButton");
            Assert.Equal(10 + (int)treasure.SellPrice, PlayerDog.Coins);
            Assert.Contains(boots, PlayerDog.Inventory.Items);
            Game.Click(shop, "sellItemsButton");
            Assert.Equal(10 + (int)treasure.SellPrice + (int)boots.SellPrice, PlayerDog.Coins);
            Assert.Equal(new Item[] { questItem }, PlayerDog.Inventory.Items.Where(i => i != null));
            // Boots of level 40 are expected to sell for more than 20.
            Assert.True(new GearBoots(40).SellPrice > 20);

            // The other shop: a buy and a sale back cost coins.
            PlayerDog.Coins = 1000;
            // Buying the boots and selling them back must end below the 1000 coins.
            Shop.RerollShop();
            Shop.BuyItem(boots);
            Shop.SellItem(boots);
            Assert.True(PlayerDog.Coins < 1000);

            Game.Click(shop, "closeButton");
            Assert.False(shop.enabled);
        }

        [Fact]
        public void J16_QuinnGivesAQuestAndPaysForTheItem()
        {
            Game.Start();
            // Pressing e at (-5, 2) starts a quest aimed at an unvisited island, and the
            // description names both the item and the island.
            Game.DogAt(-5, 2);
            Game.Press("e");
            Assert.True(Quest.QuestIsActive && UIQuestMenu.I.enabled);
            Assert.Contains(Quest.TargetIsland, LevelGenerator.I.UnvisitedIslands);
            string text = Game.Get<UIText>(UIQuestMenu.I, "description").text;
            Assert.Contains(Quest.GetQuestItem.ItemName, text);
            Assert.Contains(Quest.TargetIsland.Name, text);

            // With the quest item carried, e pays 100 to 200 coins, takes the item, and after a
            // frame Quest.ItemReward is in the scene.
            PlayerDog.I.AddItemToInv(Quest.GetQuestItem);
            Game.Press("e");
            Assert.InRange(PlayerDog.Coins, 100, 200);
            Assert.False(PlayerDog.I.HasQuestItem);
            Game.Frame();
            Assert.Contains(Quest.ItemReward, Game.Objects<Item>());

            // Another e leaves a quest active again, which the abandon button ends.
            Game.Press("e");
            Assert.True(Quest.QuestIsActive);
            Game.Click(UIQuestMenu.I, "abandonButton");
            Assert.False(Quest.QuestIsActive);
        }

        [Fact]
        public void J17_AtLevel15TheBossQuestLeadsToTheBossWhoStaysDead()
        {
            Game.Start();
            // Twelve upgrades, four of each kind, put the ship at the level in the test's name,
            // after which GenerateQuest must target island 1.
            for (int i = 0; i < 4; i++)
            {
                PlayerShip.UpgradeSpeed();
                PlayerShip.UpgradeHealth();
                PlayerShip.UpgradeCannons();
            }
            Quest.GenerateQuest();
            Island bossIsland = LevelGenerator.I.Islands[1];
            Assert.Same(bossIsland, Quest.TargetIsland);
            bossIsland.Use();
            Game.Frame();
            Assert.Same(bossIsland.IslandScene, Engine.GetActiveScene());
            // The boss's health, read through Game.Get, starts at 1000, so the 1000 hit below
            // kills it and leaves one quest item.
            Assert.Equal(1000, Game.Get<float>(Boss.I, "health"));

            Boss.I.HitByBullet(1000);
            Game.Frame();
            Assert.True(Boss.Dead);
            Assert.Equal("the Fat Cat's head", Assert.Single(Game.Objects<QuestItem>()).ItemName);

            // After saving and loading, Boss.Dead is still true, and revisiting island 1 shows the
            // cleanup message in its name label.
            SaveManager.Save();
            Game.Start(false);
            Assert.True(Boss.Dead);
            Game.Hub.ExitIsland();
            LevelGenerator.I.Islands[1].Use();
            Game.Frame();
            Assert.Contains("The cats are doing some cleanup", Game.Get<UIText>(LevelGenerator.I.Islands[1], "UIName").text);
        }

        [Fact]
        public void J18_GabeSavesAndTheNextStartLoadsItAll()
        {
            Game.Start();
            // Each value set here is one the load must bring back: coins, potions, weapon, collar,
            // inventory, cannon level and ship damage.
            PlayerDog.Coins = 321;
            PlayerDog.CurrentPotionCount = 2;
            WeaponMusket musket = new WeaponMusket(4);
            PlayerDog.I.SetWeapon(musket);
            GearCollar collar = new GearCollar(3);
            PlayerDog.I.PlayerGearCollar = collar;
            Treasure treasure = new Treasure();
            PlayerDog.I.AddItemToInv(treasure);
            PlayerShip.UpgradeCannons();
            PlayerShip.I.HitByBullet(23);

            // Pressing e at (9, 7.5) writes pupperpirates.sav3 in the working directory, and the
            // nearby character's text ends with (SAVED).
            Game.DogAt(9, 7.5f);
            Game.Press("e");
            Assert.True(File.Exists("pupperpirates.sav3"));
            NPCGameSave gabe = Assert.Single(Game.Objects<NPCGameSave>());
            Assert.EndsWith("(SAVED)", Game.Get<UIText>(gabe, "uiText").text);

            Game.Start(false);
            Assert.Equal(321, PlayerDog.Coins);
            Assert.Equal(2, PlayerDog.CurrentPotionCount);
            // The musket is read back from weapon index 1, the second weapon slot.
            Assert.Equal(musket.ItemName, PlayerDog.I.GetAllWeapons()[1].ItemName);
            Assert.Equal(collar.Luck, PlayerDog.I.PlayerGearCollar.Luck);
            Assert.Equal(treasure.ItemName, PlayerDog.Inventory.Items[0].ItemName);
            // One upgrade from the start gives cannon level 2, and 100 − 23 = 77 health remains
            // after the hit.
            Assert.Equal(2, PlayerShip.CannonLevel);
            Assert.Equal(77, PlayerShip.CurrentHealth);
        }

        [Fact]
        public void J19_EscapeMenuPausesMutesStartsAfreshAndQuits()
        {
            Game.Start();
            Game.DogAt(0, 10);
            // Escape opens the menu and sets TimeScale to 0; resume closes it and sets TimeScale
            // back to 1.
            Game.Press("Escape");
            UIEscapeMenu menu = UIEscapeMenu.i;
            Assert.True(menu.enabled);
            Assert.Equal(0, Engine.TimeScale);
            Game.Click(menu, "resumeButton");
            Assert.False(menu.enabled);
            Assert.Equal(1, Engine.TimeScale);

            // The menu bar's button is a second way to open the same menu.
            Game.Click(Game.World<UIMenuBar>("uiMenuBar"), "menuButton");
            Assert.True(menu.enabled);
            Game.Click(menu, "toggleSoundButton");
            Game.Click(menu, "toggleMusicButton");
            // While muted, OneOffSound returns null for effects and music and the buttons show the
            // off images; toggling back makes sounds play again.
            Assert.Null(Audio.OneOffSound("pistolShot"));
            Assert.Null(Audio.OneOffSound("hubSound", SoundType.Music));
            Assert.Same(Resources.GetImage("UI/soundOff.png"), Game.Get<UIButton>(menu, "toggleSoundButton").image);
            Game.Click(menu, "toggleSoundButton");
            Game.Click(menu, "toggleMusicButton");
            Assert.NotNull(Audio.OneOffSound("pistolShot"));
            Assert.Same(Resources.GetImage("UI/musicOn.png"), Game.Get<UIButton>(menu, "toggleMusicButton").image);

            PlayerDog.Coins = 40;
            SaveManager.Save();
            // New game deletes the save just written and resets coins to 0.
            Game.Click(menu, "newGameButton");
            Assert.False(File.Exists("pupperpirates.sav3"));
            Assert.Equal(0, PlayerDog.Coins);

            // Quit, in the game started the player's way.
            string[] windows = XDoOutput("search --name Pupper").Split('\n');
            using (Process game = Process.Start(new ProcessStartInfo("mono", "PupperPirates.exe") { UseShellExecute = false }))
            {
                string window = null;
                // Up to 100 tries, 100 ms apart, look for a visible matching window that wasn't
                // listed before; the empty strings left by splitting the output are skipped.
                for (int i = 0; i < 100 && window == null; i++, System.Threading.Thread.Sleep(100))
                    window = XDoOutput("search --onlyvisible --name Pupper").Split('\n').FirstOrDefault(w => w != "" && !windows.Contains(w));
                // A further 2 seconds pass before any input is sent.
                System.Threading.Thread.Sleep(2000);
                // xdotool moves the pointer inside that window, presses Escape and clicks, and the
                // game must then exit within 10 seconds.
                XDoOutput("mousemove --window " + window + " 645 395 keydown Escape sleep 0.4 keyup Escape sleep 0.5 mousedown 1 sleep 0.4 mouseup 1");
                Assert.True(game.WaitForExit(10000));
            }
        }

        /// <summary>
        /// Runs xdotool with the given arguments and returns everything it wrote to standard
        /// output.
        /// </summary>
        static string XDoOutput(string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // pipe.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
