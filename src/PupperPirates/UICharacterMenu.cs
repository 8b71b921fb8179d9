/*
 * Builds one character panel that shows the dog's gear and weapon slots, its derived stats and the
 * ship's upgrade progress, and sells ship upgrades and repairs. The constructor creates every
 * child widget at the origin and wires up the button handlers. FrameUpdate then re-anchors the
 * panel and lays out each child relative to it. It also copies the current gear, levels and stats
 * from PlayerDog and PlayerShip into the widgets, and enables the purchase buttons only on the
 * first island's scene. Draw paints the children, and the static Toggle and Open reach the panel
 * through the instance the constructor stores in i.
 */
using GameEngine;
using System;
using System.Drawing;

namespace PupperPirates {
    class UICharacterMenu : UIImage {
        /// <summary>
        /// Set by the constructor. The static Toggle and Open dereference it, so the menu must be
        /// constructed before either is called.
        /// </summary>
        public static UICharacterMenu i;

        /// <summary>
        /// Two slots, indexed 0 and 1, refilled every update from the first two entries of
        /// PlayerDog.I.GetAllWeapons().
        /// </summary>
        UIItemSlot[] weaponSlots;

        UIItemSlot gearBootsSlot;
        UIItemSlot gearHatSlot;
        UIItemSlot gearCollarSlot;
        UIItemSlot gearBeltSlot;

        UIImage middleDogImage;
        UIImage shipImage;
        UIImage lineBreakImage;

        UIButton closeButton;

        UIText statsHeading;
        UIText statsContent;
        UIText characterMenuHeading;
        UIText shipHeading;
        UIText gearHeading;

        UIProgressBar cannonUpgradeProgress;
        UIProgressBar speedUpgradeProgress;
        UIProgressBar healthUpgradeProgress;
        UIProgressBar storyProgress;

        UIButton cannonUpgradeButton;
        UIButton speedUpgradeButton;
        UIButton healthUpgradeButton;
        UIButton repairShipButton;

        /// <summary>
        /// Coins per upgrade level: a purchase costs the stat's current level times this. At level
        /// 2 the button reads "+ 300" and a click removes 300 coins.
        /// </summary>
        int shipUpgradePrice;
        /// <summary>
        /// Price of repairing the ship from zero health; GetRepairCost scales it by the missing
        /// fraction of health.
        /// </summary>
        int shipFullRepairCost;

        /// <summary>
        /// Charges the share of shipFullRepairCost that matches the missing health, capped at the
        /// coins held. Example with health at 60 of 100 and fractional division: 50 * (1 - 0.6) =
        /// 20, then Math.Min(20, 12 coins) gives 12. The int cast drops any fraction before the
        /// cap.
        /// </summary>
        public int GetRepairCost { get { return Math.Min((int)(shipFullRepairCost * (1f - PlayerShip.CurrentHealth / PlayerShip.MaxHealth)), PlayerDog.Coins); } }

        /// <summary>
        /// The panel is 450 by 480. Every child is created at Vector.Zero because FrameUpdate sets
        /// the real positions on each update.
        /// </summary>
        public UICharacterMenu() : base(Resources.GetImage("UI/panel 4.png"), new Vector(450, 480), Vector.Zero) {
            i = this;
            // Starts hidden until Toggle or Open enables it.
            enabled = false;

            statsHeading = new UIText("Stats", 16, Vector.Zero);
            statsContent = new UIText("Stats content", 12, Vector.Zero);
            characterMenuHeading = new UIText("Character", 25, Vector.Zero);
            middleDogImage = new UIImage(Resources.GetImage("Characters/woofersTrans1.png"), new Vector(128, 80), Vector.Zero);

            gearHatSlot = new UIItemSlot(Vector.Zero, false);
            gearCollarSlot = new UIItemSlot(Vector.Zero, false);
            gearBeltSlot = new UIItemSlot(Vector.Zero, false);
            gearBootsSlot = new UIItemSlot(Vector.Zero, false);

            weaponSlots = new UIItemSlot[2];
            weaponSlots[0] = new UIItemSlot(Vector.Zero, false);
            weaponSlots[1] = new UIItemSlot(Vector.Zero, false);

            lineBreakImage = new UIImage(Resources.GetImage("UI/blackPixel16x16.png"), new Vector(427, 5), Vector.Zero);
            gearHeading = new UIText("Gear Slots", 16, Vector.Zero);
            shipHeading = new UIText("Ship", 25, Vector.Zero);
            shipImage = new UIImage(Resources.GetImage("UI/playerShipUI.png"), new Vector(66, 113), Vector.Zero);

            closeButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(75, 32), Vector.Zero);
            closeButton.text.text = "Close";
            closeButton.text.fontSize = 12;

            // All four bars share the same art and size and start empty; FrameUpdate sets their
            // fill on every update.
            healthUpgradeProgress = new UIProgressBar(Resources.GetImage("UI/health_bar.png"), Resources.GetImage("UI/health_bar_fill.png"), "Health upgrades", 0f, Vector.Zero, new Vector(150, 25), 9);
            speedUpgradeProgress = new UIProgressBar(Resources.GetImage("UI/health_bar.png"), Resources.GetImage("UI/health_bar_fill.png"), "Speed upgrades", 0f, Vector.Zero, new Vector(150, 25), 9);
            cannonUpgradeProgress = new UIProgressBar(Resources.GetImage("UI/health_bar.png"), Resources.GetImage("UI/health_bar_fill.png"), "Cannon upgrades", 0f, Vector.Zero, new Vector(150, 25), 9);
            storyProgress = new UIProgressBar(Resources.GetImage("UI/health_bar.png"), Resources.GetImage("UI/health_bar_fill.png"), "Story progress", 0f, Vector.Zero, new Vector(150, 25), 9);

            cannonUpgradeButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(75, 25), Vector.Zero);
            speedUpgradeButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(75, 25), Vector.Zero);
            healthUpgradeButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(75, 25), Vector.Zero);
            repairShipButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(75, 50), Vector.Zero);
            repairShipButton.text.fontSize = 12;

            // Clicks route to the purchase handlers and to Close, which also plays the toggle
            // sound.
            cannonUpgradeButton.onClick += UpgradeShipCannon;
            speedUpgradeButton.onClick += UpgradeShipSpeed;
            healthUpgradeButton.onClick += UpgradeShipHealth;
            closeButton.onClick += Close;
            repairShipButton.onClick += RepairShip;

            shipUpgradePrice = 150;
            shipFullRepairCost = 50;
        }

        void CloseMenu(UIButton button) {
            enabled = false;
        }

        public override void FrameUpdate() {
            base.FrameUpdate();

            // Pins the panel to the left window edge and centres it vertically. It is recomputed
            // on every update, so a resized window re-centres it.
            position = new Vector(0, Engine.Window.Height / 2 - size.y / 2);

            statsHeading.position = position + new Vector(340, 50);
            statsContent.position = position + new Vector(300, 100);
            characterMenuHeading.position = position + new Vector(150, 20);
            middleDogImage.position = position + new Vector(160, 80);

            gearHatSlot.position = position + new Vector(90, 81);
            gearCollarSlot.position = position + new Vector(90, 122);
            gearBeltSlot.position = position + new Vector(90, 163);
            gearBootsSlot.position = position + new Vector(90, 204);

            weaponSlots[0].position = position + new Vector(45, 81);
            weaponSlots[1].position = position + new Vector(45, 122);

            gearHeading.position = position + new Vector(50, 50);

            lineBreakImage.position = position + new Vector(18, 250);

            shipHeading.position = position + new Vector(185, 252);
            shipImage.position = position + new Vector(320, 270);
            // Centres the close button horizontally inside the panel, near its bottom edge.
            closeButton.position = position + new Vector(size.x / 2 - closeButton.size.x / 2, 430);
            // Buttons, bars and slots get FrameUpdate calls. The headings, stats text and images
            // are only repositioned.
            closeButton.FrameUpdate();

            healthUpgradeProgress.position = position + new Vector(60, 300);
            healthUpgradeProgress.FrameUpdate();

            speedUpgradeProgress.position = position + new Vector(60, 330);
            speedUpgradeProgress.FrameUpdate();

            cannonUpgradeProgress.position = position + new Vector(60, 360);
            cannonUpgradeProgress.FrameUpdate();

            storyProgress.position = position + new Vector(60, 390);
            storyProgress.FrameUpdate();

            healthUpgradeButton.position = position + new Vector(healthUpgradeProgress.position.x + healthUpgradeProgress.size.x + 5, 300);
            healthUpgradeButton.FrameUpdate();

            speedUpgradeButton.position = position + new Vector(speedUpgradeProgress.position.x + speedUpgradeProgress.size.x + 5, 330);
            speedUpgradeButton.FrameUpdate();

            cannonUpgradeButton.position = position + new Vector(cannonUpgradeProgress.position.x + cannonUpgradeProgress.size.x + 5, 360);
            cannonUpgradeButton.FrameUpdate();

            repairShipButton.position = position + new Vector(315, 390);
            repairShipButton.FrameUpdate();

            // Slots are refilled from the dog's current gear on every update, so a gear change
            // shows here on the next update.
            gearHatSlot.SetItem(PlayerDog.I.PlayerGearHat);
            gearHatSlot.FrameUpdate();

            gearCollarSlot.SetItem(PlayerDog.I.PlayerGearCollar);
            gearCollarSlot.FrameUpdate();

            gearBeltSlot.SetItem(PlayerDog.I.PlayerGearBelt);
            gearBeltSlot.FrameUpdate();

            gearBootsSlot.SetItem(PlayerDog.I.PlayerGearBoots);
            gearBootsSlot.FrameUpdate();

            // Indexing [0] and [1] requires GetAllWeapons to return at least two entries.
            weaponSlots[0].SetItem(PlayerDog.I.GetAllWeapons()[0]);
            weaponSlots[0].FrameUpdate();

            weaponSlots[1].SetItem(PlayerDog.I.GetAllWeapons()[1]);
            weaponSlots[1].FrameUpdate();

            // Levels run up to maxLevel (buttons disable there), so a full level is a full bar.
            healthUpgradeProgress.FillAmount = PlayerShip.HealthLevel / (float)PlayerShip.maxLevel;
            speedUpgradeProgress.FillAmount = PlayerShip.SpeedLevel / (float)PlayerShip.maxLevel;
            cannonUpgradeProgress.FillAmount = PlayerShip.CannonLevel / (float)PlayerShip.maxLevel;
            // The story bar fills from the combined ship upgrade level, not from quest state.
            storyProgress.FillAmount = PlayerShip.TotalUpgradeLevel / 15f;

            // Labels show the price of the next upgrade, using the same level-times-price formula
            // that the click handlers charge.
            cannonUpgradeButton.text.text = "+ " + (PlayerShip.CannonLevel * shipUpgradePrice).ToString();
            speedUpgradeButton.text.text = "+ " + (PlayerShip.SpeedLevel * shipUpgradePrice).ToString();
            healthUpgradeButton.text.text = "+ " + (PlayerShip.HealthLevel * shipUpgradePrice).ToString();

            //String conversion
            repairShipButton.text.text = "Repair: " + Environment.NewLine + GetRepairCost;

            // Rebuilt from scratch on each update: this line assigns and the following lines
            // append. Luck and heal percent are fractions shown as rounded percentages, so Luck
            // 0.25 shows "Luck: 25%".
            statsContent.text = "Health: " + Math.Round(PlayerDog.MaxHealth) + Environment.NewLine;
            statsContent.text += "Speed: " + Math.Round(PlayerDog.Speed) + Environment.NewLine;
            statsContent.text += "Luck: " + Math.Round(PlayerDog.Luck * 100f) + "%" + Environment.NewLine;
            statsContent.text += "Heal%: " + Math.Round(PlayerDog.PotionHealPercent * 100f) + "%" + Environment.NewLine;
            statsContent.text += "Max Potion: " + PlayerDog.MaxPotionAmount + Environment.NewLine;

            // Purchases are possible only while the active scene is the first generated island's
            // scene. In any other scene all four buttons are disabled.
            if (Engine.GetActiveScene() == LevelGenerator.I.Islands[0].IslandScene) {
                // A stat at maxLevel disables its button, so this menu cannot raise a level past
                // maxLevel and each bar stays at most full.
                if (PlayerShip.CannonLevel < PlayerShip.maxLevel) {
                    cannonUpgradeButton.enabled = true;
                }
                else {
                    cannonUpgradeButton.enabled = false;
                }

                if (PlayerShip.SpeedLevel < PlayerShip.maxLevel) {
                    speedUpgradeButton.enabled = true;
                }
                else {
                    speedUpgradeButton.enabled = false;
                }

                if (PlayerShip.HealthLevel < PlayerShip.maxLevel) {
                    healthUpgradeButton.enabled = true;
                }
                else {
                    healthUpgradeButton.enabled = false;
                }

                // Repair is offered only while the ship is below its maximum health.
                if (PlayerShip.CurrentHealth < PlayerShip.MaxHealth) {
                    repairShipButton.enabled = true;
                }
                else {
                    repairShipButton.enabled = false;
                }
            }
            else {
                cannonUpgradeButton.enabled = false;
                speedUpgradeButton.enabled = false;
                healthUpgradeButton.enabled = false;
                repairShipButton.enabled = false;
            }
        }

        /// <summary>
        /// RemoveCoins reports whether the charge went through. The sound and the upgrade happen
        /// only on success, so a failed purchase changes nothing here.
        /// </summary>
        void UpgradeShipCannon() {
            if (PlayerDog.I.RemoveCoins(PlayerShip.CannonLevel * shipUpgradePrice)) {
                Audio.OneOffSound("upgradeSound", SoundType.Audio, false, 0.2f);
                PlayerShip.UpgradeCannons();
            }
        }

        void UpgradeShipSpeed() {
            if (PlayerDog.I.RemoveCoins(PlayerShip.SpeedLevel * shipUpgradePrice)) {
                Audio.OneOffSound("upgradeSound", SoundType.Audio, false, 0.2f);
                PlayerShip.UpgradeSpeed();
            }
        }

        void UpgradeShipHealth() {
            if (PlayerDog.I.RemoveCoins(PlayerShip.HealthLevel * shipUpgradePrice)) {
                Audio.OneOffSound("upgradeSound", SoundType.Audio, false, 0.2f);
                PlayerShip.UpgradeHealth();
            }
        }

        /// <summary>
        /// The cost is charged before Repair because GetRepairCost is derived from current health
        /// and would change once the ship is repaired.
        /// </summary>
        void RepairShip() {
            Audio.OneOffSound("upgradeSound", SoundType.Audio, false, 0.2f);
            PlayerDog.Coins -= GetRepairCost;
            PlayerShip.Repair();
        }

        /// <summary>
        /// Children are drawn after the base panel image, so they appear on top of it.
        /// </summary>
        public override void Draw(Graphics graphics) {
            base.Draw(graphics);

            statsHeading.Draw(graphics);
            statsContent.Draw(graphics);
            characterMenuHeading.Draw(graphics);
            middleDogImage.Draw(graphics);

            gearHatSlot.Draw(graphics);
            gearCollarSlot.Draw(graphics);
            gearBeltSlot.Draw(graphics);
            gearBootsSlot.Draw(graphics);

            weaponSlots[0].Draw(graphics);
            weaponSlots[1].Draw(graphics);

            gearHeading.Draw(graphics);

            lineBreakImage.Draw(graphics);
            shipHeading.Draw(graphics);
            shipImage.Draw(graphics);
            closeButton.Draw(graphics);


            healthUpgradeProgress.Draw(graphics);
            speedUpgradeProgress.Draw(graphics);
            cannonUpgradeProgress.Draw(graphics);
            storyProgress.Draw(graphics);

            cannonUpgradeButton.Draw(graphics);
            speedUpgradeButton.Draw(graphics);
            healthUpgradeButton.Draw(graphics);
            repairShipButton.Draw(graphics);
        }

        /// <summary>
        /// Flips visibility in either direction and also closes the item right-click and hover
        /// menus.
        /// </summary>
        public static void Toggle() {
            i.enabled = !i.enabled;
            UIItemRightClickMenu.Close();
            UIItemHoverMenu.Close();
        }

        /// <summary>
        /// Only shows the menu: unlike Toggle it never hides it and leaves the item menus as they
        /// are.
        /// </summary>
        public static void Open() {
            i.enabled = true;
        }

        public void Close() {
            enabled = false;

            Audio.OneOffSound("toggleUI", SoundType.Audio, false, 0.3f);
        }

    }
}
