/*
 * xUnit tests of play on land. Each test calls Game.Start before anything else because the player,
 * scenes and menus are static singletons such as PlayerDog.I. It then places the dog with
 * Game.DogAt and feeds input with KeyDown, Hold, Press and Pointer. Game.Frame advances time, and
 * the test checks PlayerDog, the scene's objects and fields read through Game.Get and Game.World.
 * New objects are looked for only after a Game.Frame call.
 */
using GameEngine;
using System;
using System.Linq;
using Xunit;

namespace PupperPirates.Tests
{
    public class Land
    {
        [Fact]
        public void J2_WalksAtItsSpeedFacingTheMouseAndIsStoppedByHousesAndTheEdge()
        {
            Game.Start();
            Game.DogAt(0, 10);
            Game.Pointer(1000, 360);
            Game.KeyDown("w d");
            Game.Frame(15);
            // After 15 frames holding w and d together, the diagonal speed equals PlayerDog.Speed
            // to 3 decimals.
            Assert.Equal(PlayerDog.Speed, PlayerDog.I.physics.Velocity.Magnitude, 3);
            Game.KeyUp("w d");
            Game.Frame(2);
            // Two frames after release the dog has moved toward larger x and smaller y, so d
            // raises x and w lowers y.
            Assert.True(PlayerDog.Position.x > 0.5f && PlayerDog.Position.y < 9.5f);
            Assert.Equal(PlayerDog.Position, Camera.Center);
            // Facing the pointer is checked loosely, within 20 degrees either way of 0.
            Assert.InRange(PlayerDog.I.transform.rotation, -20, 20);

            // The island's edge at x = -25 and the shop house's bottom at y = -5.
            Game.DogAt(-24, 10);
            Game.Hold("a", 20);
            // Twenty frames pushing left from x = -24 must leave the dog between the edge and
            // -23.5, neither past it nor thrown far back.
            Assert.InRange(PlayerDog.Position.x, -25, -23.5f);
            Game.DogAt(-2, -3.5f);
            Game.Hold("w", 20);
            // Pushing w from y = -3.5 must stop the dog within a unit, never reaching beyond -4.5.
            Assert.InRange(PlayerDog.Position.y, -4.5f, -3.5f);
        }

        [Fact]
        public void J7_WeaponsFireTowardTheMouseAndQSwitches()
        {
            Game.Start();
            Game.DogAt(0, 10);
            Weapon pistol = PlayerDog.I.GetSelectedWeapon();
            // The aim vector has length 3, yet the bullet checked below moves at 15 along it.
            pistol.Shoot(Vector.Right * 3, PlayerDog.I);
            Game.Frame();
            Bullet bullet = Assert.Single(Game.Objects<Bullet>());
            Assert.Equal(Vector.Right * 15, bullet.physics.Velocity);

            UIWeaponsIndicator indicator = Game.World<UIWeaponsIndicator>("uiWeaponsIndicator");
            Vector firstSlot = indicator.position;
            WeaponShotgun shotgun = new WeaponShotgun(1);
            // Adding the shotgun is expected to return null; the pistol stays selected until q is
            // pressed.
            Assert.Null(PlayerDog.I.SetWeapon(shotgun));
            Game.Press("q");
            Assert.Same(shotgun, PlayerDog.I.GetSelectedWeapon());
            // Switching moves the indicator away from its first slot, and its images keep the
            // order pistol, then shotgun.
            Assert.NotEqual(firstSlot, indicator.position);
            UIImage[] images = Game.Get<UIImage[]>(indicator, "weaponImages");
            Assert.Same(pistol.animation.CurrentImage, images[0].image);
            Assert.Same(shotgun.animation.CurrentImage, images[1].image);

            int before = Game.Objects<Bullet>().Count;
            shotgun.Shoot(Vector.Up, PlayerDog.I);
            Game.Frame();
            // Counting against the earlier total leaves out the pistol bullet; one shotgun shot
            // adds between 8 and 11.
            Assert.InRange(Game.Objects<Bullet>().Count - before, 8, 11);
            new WeaponMusket(1).Shoot(Vector.Down, PlayerDog.I);
            Game.Frame();
            // The musket bullet flies at 40, against the pistol's 15.
            Assert.Contains(Game.Objects<Bullet>(), b => b.physics.Velocity == Vector.Down * 40);
        }

        [Fact]
        public void J8_CatsComeShootAndDie()
        {
            Game.Start();
            Island island = LevelGenerator.I.Islands[2];
            island.Use();
            Game.Frame();
            // Removing the enemies, rocks and chests the island spawned leaves only the two
            // enemies added below to act.
            foreach (GameObject other in Game.Objects<Enemy>().Concat<GameObject>(Game.Objects<Rock>()).Concat(Game.Objects<TreasureChest>())) island.IslandScene.RemoveGameObject(other);
            Game.Frame();
            Enemy walker = new Enemy(), cat = new Enemy();
            // The walker starts 13 units from the dog and the other 9; after eight frames the
            // walker only needs to be nearer than 13.
            walker.transform.Position = PlayerDog.Position + Vector.Left * 13;
            cat.transform.Position = PlayerDog.Position + Vector.Right * 9;
            island.IslandScene.AddGameObject(walker);
            island.IslandScene.AddGameObject(cat);
            Game.Frame(3);
            // A bullet's parent, read through Game.Get, is the enemy that fired it, so this finds
            // a shot from the nearer enemy.
            Assert.Contains(Game.Objects<Bullet>(), b => Game.Get<GameObject>(b, "parent") == cat);
            Game.Frame(5);
            Assert.True(Vector.Distance(walker.transform.Position, PlayerDog.Position) < 13);

            // A 1000 hit kills this enemy, and it is gone from the scene one frame later.
            cat.HitByBullet(1000);
            Game.Frame();
            Assert.DoesNotContain(cat, Game.Objects<Enemy>());

            int items = Game.Objects<Item>().Count;
            // DropItem adds exactly one Item to the scene, visible after a frame.
            walker.DropItem();
            Game.Frame();
            Assert.Equal(items + 1, Game.Objects<Item>().Count);
        }

        [Fact]
        public void J10_PotionHealsAFifthAndTheHubRefills()
        {
            Game.Start();
            // Health is lowered first so the check shows the hub refilling it to full and setting
            // potions to one.
            PlayerDog.CurrentHealth = 10;
            Game.Hub.ExitIsland();
            Game.Hub.Use();
            Assert.Equal(PlayerDog.MaxHealth, PlayerDog.CurrentHealth);
            Assert.Equal(1, PlayerDog.CurrentPotionCount);
            Game.DogAt(0, 10);
            PlayerDog.CurrentHealth = 50;
            // From 50 the potion brings health to 70, a gain of 20, uses the only potion and sets
            // the label to "x 0".
            Game.Press("r");
            Assert.Equal(70, PlayerDog.CurrentHealth);
            Assert.Equal(0, PlayerDog.CurrentPotionCount);
            Assert.Equal("x 0", Game.Get<UIText>(Game.World<UIPotionCount>("uiPotionCount"), "countText").text);
            // With no potions left, a second r changes nothing.
            Game.Press("r");
            Assert.Equal(70, PlayerDog.CurrentHealth);
        }

        [Fact]
        public void J11_AChestOpensOnceAndThrowsTreasureAndTheQuestItem()
        {
            Game.Start();
            Quest.GenerateQuest();
            Island island = Quest.TargetIsland;
            island.Use();
            GameObject chest = island.TreasureChest;
            // Standing 2.2 units along y from the chest puts it within reach of e.
            Game.DogAt(chest.transform.Position.x, chest.transform.Position.y + 2.2f);
            Game.Press("e");
            // The first press sets the chest's animation to image 1 and throws 5 to 9 treasures
            // plus the current quest item.
            Assert.Equal(1, chest.animation.Index);
            Assert.InRange(Game.Objects<Treasure>().Count, 5, 9);
            Assert.Contains(Quest.GetQuestItem, Game.Objects<QuestItem>());

            int treasures = Game.Objects<Treasure>().Count;
            Game.Press("e");
            // A second e leaves the image and the treasure count unchanged, so the chest opens
            // once.
            Assert.Equal(1, chest.animation.Index);
            Assert.Equal(treasures, Game.Objects<Treasure>().Count);
        }

        [Fact]
        public void J12_WalkingOverAnItemPicksItUpUnlessTheInventoryIsFull()
        {
            Game.Start();
            Game.DogAt(0, 10);
            Treasure treasure = new Treasure();
            treasure.transform.Position = new Vector(1.5f, 10);
            Engine.GetActiveScene().AddGameObject(treasure);
            // Fifteen frames of d walk the dog over the treasure placed 1.5 units to its right.
            Game.Hold("d", 15);
            Assert.Same(treasure, PlayerDog.Inventory.Items[0]);
            Assert.DoesNotContain(treasure, Game.Objects<Treasure>());

            // Slot 0 already holds the first treasure, so 35 more fill slots 1 to 35, 36 in all.
            for (int i = 1; i < 36; i++) PlayerDog.I.AddItemToInv(new Treasure());
            Game.DogAt(0, 10);
            Treasure second = new Treasure();
            second.transform.Position = new Vector(1.5f, 10);
            Engine.GetActiveScene().AddGameObject(second);
            Game.Hold("d", 15);
            // With every slot taken, the second treasure stays in the scene.
            Assert.Contains(second, Game.Objects<Treasure>());
            Assert.DoesNotContain(second, PlayerDog.Inventory.Items);
        }

        [Fact]
        public void J23_TypingLeviDropsAnObjectAtTheDog()
        {
            Game.Start();
            Game.DogAt(0, 10);
            // Each letter is pressed in turn; after one frame exactly one such object sits at the
            // dog's position.
            foreach (string key in new[] { "l", "e", "v", "i" }) Game.Press(key);
            Game.Frame();
            Assert.Equal(PlayerDog.Position, Assert.Single(Game.Objects<Shit>()).transform.Position);
        }
    }
}
