/*
 * GameWorld assigns names to sound files at construction. Setup then builds every UI panel once
 * and creates the sea scene with generated hub and boss islands, the player ship and the enemy
 * spawner. It then uses the generator's first island and fills the sea scene's UI. The panel
 * instances are shared rather than copied per scene. AddUIToSeaScene gives the sea scene a subset
 * of them, and AddUIToIsland gives an island scene a larger set that adds the potion count,
 * weapons indicator, shop and tutorial but leaves out the speed mode indicator. Setup and
 * AddUIToIsland both go through the static I, so a GameWorld must be constructed first, and
 * AddUIToIsland also needs Setup to have run.
 */
using GameEngine;

namespace PupperPirates
{
    class GameWorld
    {
        /// <summary>
        /// Holds the last constructed GameWorld; the static Setup and AddUIToIsland read their
        /// panels through it.
        /// </summary>
        private static GameWorld I;

        // World
        public static Scene seaScene = null;

        // Interface
        private UIHealthBar uiHealthBar;
        private UICompass uiCompass;
        private UIMenuBar uiMenuBar;
        private UISpeedModeIndicator uiSpeedModeIndicator;
        private UIPotionCount uiPotionCount;
        private UIInventoryMenu uiInventoryMenu;
        private UICharacterMenu uiCharacterMenu;
        private UIQuestMenu uiQuestMenu;
        private UIEscapeMenu uiEscapeMenu;
        private UIWeaponsIndicator uiWeaponsIndicator;
        private UIItemRightClickMenu uiItemRightClickMenu;
        private UIItemHoverMenu uiItemHoverMenu;
        private UIShop uiShop;
        private UIDeathMenu uiDeathMenu;
        private UITutorial uiTutorial;

        public GameWorld()
        {
            I = this;
            // The first argument is the key other code passes to audio.Play, such as "saveSound"
            // or "enemyTakingDamageSound".
            Audio.AssignNameToAudioFile("toggleUI", "UI_Toggle_Sound.mp3");
            Audio.AssignNameToAudioFile("upgradeSound", "Upgrade_Sound.mp3");
            Audio.AssignNameToAudioFile("drinkPotion", "Drinking_Potion.mp3");
            Audio.AssignNameToAudioFile("pickupItem", "Pickup_Sound.mp3");
            Audio.AssignNameToAudioFile("gearEquip", "Gear_Equip.mp3");
            Audio.AssignNameToAudioFile("pistolShot", "Pistol_Shot.mp3");
            Audio.AssignNameToAudioFile("musketShot", "Musket_Shot.mp3");
            Audio.AssignNameToAudioFile("shotgunShot", "Shotgun_Shot.mp3");
            Audio.AssignNameToAudioFile("footstepSound", "Footstep_Sound.mp3");
            Audio.AssignNameToAudioFile("cannonShot", "Cannon_Shot.mp3");
            Audio.AssignNameToAudioFile("takingDamageSound", "Taking_Damage_Sound.mp3");
            Audio.AssignNameToAudioFile("enemyTakingDamageSound", "Enemy_Taking_Damage.mp3");
            Audio.AssignNameToAudioFile("saveSound", "Save_Sound.mp3");
            Audio.AssignNameToAudioFile("sailSound", "Music/sail_music.mp3");
            Audio.AssignNameToAudioFile("islandSound", "Music/island_theme.mp3");
            Audio.AssignNameToAudioFile("hubSound", "Music/hub_music.mp3");
            Audio.AssignNameToAudioFile("bossSound", "Music/boss_music.mp3");
            Audio.AssignNameToAudioFile("deadSound", "Music/dead_music.mp3");
            Audio.AssignNameToAudioFile("sellAllItemsSound", "Sell_All_Items.mp3");
            Audio.AssignNameToAudioFile("breakWoodSound", "Break_Wood_Sound.mp3");
        }

        public static void Setup()
        {
            I.SetupWorld();
        }

        public void SetupWorld()
        {
            uiInventoryMenu = new UIInventoryMenu();
            uiCharacterMenu = new UICharacterMenu();
            uiQuestMenu = new UIQuestMenu();
            uiEscapeMenu = new UIEscapeMenu();
            uiHealthBar = new UIHealthBar();
            uiCompass = new UICompass();
            // The menu bar receives the four window menus, so they must be constructed before it.
            uiMenuBar = new UIMenuBar(uiInventoryMenu, uiCharacterMenu, uiQuestMenu, uiEscapeMenu);
            uiSpeedModeIndicator = new UISpeedModeIndicator();
            uiPotionCount = new UIPotionCount();
            uiWeaponsIndicator = new UIWeaponsIndicator();
            uiItemRightClickMenu = new UIItemRightClickMenu();
            uiItemHoverMenu = new UIItemHoverMenu();
            uiShop = new UIShop();
            uiDeathMenu = new UIDeathMenu();
            uiTutorial = new UITutorial();

            seaScene = new Scene();

            LevelGenerator generator = new LevelGenerator();
            generator.GenerateHubIsland();
            generator.GenerateBossIsland();
            generator.Update();

            seaScene.AddGameObject(generator);
            seaScene.AddGameObject(PlayerShip.I);
            // First access to EnemySpawner.I creates the spawner, which starts its initial spawn
            // countdown at this moment.
            seaScene.AddGameObject(EnemySpawner.I);

            generator.Islands[0].Use();

            AddUIToSeaScene();
        }

        private void AddUIToSeaScene()
        {
            // The sea scene gets the speed mode indicator but no potion count, weapons indicator,
            // shop or tutorial.
            seaScene.AddUI(uiItemRightClickMenu);
            seaScene.AddUI(uiItemHoverMenu);
            seaScene.AddUI(uiHealthBar);
            seaScene.AddUI(uiCompass);
            seaScene.AddUI(uiMenuBar);
            seaScene.AddUI(uiSpeedModeIndicator);
            seaScene.AddUI(uiInventoryMenu);
            seaScene.AddUI(uiCharacterMenu);
            seaScene.AddUI(uiQuestMenu);
            seaScene.AddUI(uiEscapeMenu);
            seaScene.AddUI(uiDeathMenu);
        }

        /// <summary>
        /// Every field read here is null until SetupWorld has run.
        /// </summary>
        public static void AddUIToIsland(Scene scene)
        {
            //HUD
            scene.AddUI(I.uiItemRightClickMenu);
            scene.AddUI(I.uiItemHoverMenu);
            scene.AddUI(I.uiHealthBar);
            scene.AddUI(I.uiCompass);
            scene.AddUI(I.uiMenuBar);
            
            scene.AddUI(I.uiPotionCount);
            scene.AddUI(I.uiWeaponsIndicator);
            
            //Windows
            scene.AddUI(I.uiInventoryMenu);
            scene.AddUI(I.uiCharacterMenu);
            scene.AddUI(I.uiQuestMenu);
            scene.AddUI(I.uiEscapeMenu);
            scene.AddUI(I.uiShop);

            //Misc
            scene.AddUI(I.uiDeathMenu);
            scene.AddUI(I.uiTutorial);
        }
    }
}
