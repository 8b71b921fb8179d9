/*
 * Checks sailing behavior: leaving the hub by boat, entering islands, speed modes and steering,
 * sea generation around the ship, cannons and enemy ships. AtSea brings every test to the sea
 * scene, and OpenWater then parks the ship away from rocks. Each step then moves objects, forces
 * timers through named fields and runs frames. It checks the scene, game object lists and internal
 * fields. EnemySpawner timing is forced by setting nextSpawnTime to the current time.
 */
using GameEngine;
using System.Linq;
using Xunit;

namespace PupperPirates.Tests
{
    public class Sea
    {
        static void AtSea()
        {
            Game.Start();
            Game.DogAt(0, 16);
            // From dog position (0, 16), pressing e switches to the sea scene, as J3 first
            // asserts.
            Game.Press("e");
        }

        /// <summary>
        /// Puts the ship at rest 12 units below the hub with no rock near it.
        /// </summary>
        static void OpenWater()
        {
            PlayerShip.I.transform.Position = new Vector(0.5f, 12);
            // Zeroing velocity stops the ship from drifting away from the spot just set.
            PlayerShip.I.physics.SetVelocity(Vector.Zero);
            // Clears rocks within 20 of the ship so shots and approaching ships are not blocked.
            Game.ClearRocks(PlayerShip.Position, 20);
        }

        [Fact]
        public void J3_TheDockBoatLeavesAndAnIslandIsEnteredButTheBossIslandRefuses()
        {
            AtSea();
            Assert.Same(GameWorld.seaScene, Engine.GetActiveScene());
            Assert.Equal(30, Camera.Height);
            // Larger y is further down, so the ship starts below the hub.
            Assert.True(PlayerShip.Position.y > Game.Hub.transform.Position.y);

            // The island with most room around it, so no other island is in reach.
            Island island = LevelGenerator.I.Islands.Skip(2).OrderByDescending(i => LevelGenerator.I.Islands.Where(o => o != i).Min(o => Vector.Distance(o.transform.Position, i.transform.Position))).First();
            // The ship is placed 5 units below the chosen island, and Return then enters it. The
            // dog must land within 7 units of the island's ship.
            PlayerShip.I.transform.Position = island.transform.Position + Vector.Down * 5;
            Game.Press("Return");
            Assert.Same(island.IslandScene, Engine.GetActiveScene());
            Assert.True(Vector.Distance(PlayerDog.Position, island.FakeIslandShip.transform.Position) < 7);

            Island boss = LevelGenerator.I.Islands[1];
            island.ExitIsland();
            // The boss island keeps the game at sea and shows a refusal in its name label.
            boss.Use();
            Game.Frame();
            Assert.Same(GameWorld.seaScene, Engine.GetActiveScene());
            Assert.Contains("You are not strong enough yet", Game.Get<UIText>(boss, "UIName").text);
        }

        [Fact]
        public void J4_SailingStepsSpeedTurnsAndMakesTheSeaAroundTheShip()
        {
            AtSea();
            UISpeedModeIndicator indicator = Game.World<UISpeedModeIndicator>("uiSpeedModeIndicator");
            Game.Press("w");
            Assert.Equal(ShipSpeedMode.Fast, PlayerShip.CurrentSpeedMode);
            // One press of w reaches Fast and shows the third indicator image. The ship is still
            // slower than 2.5 because speed builds over frames.
            Assert.Same(Game.Get<System.Drawing.Image[]>(indicator, "speedModeImages")[2], indicator.image);
            Assert.True(PlayerShip.I.physics.Velocity.Magnitude < 2.5f);
            Game.Press("s");
            // Two presses of s are needed to go from Fast to Slow, so one mode lies between them.
            Game.Press("s");
            Assert.Equal(ShipSpeedMode.Slow, PlayerShip.CurrentSpeedMode);

            float rotation = PlayerShip.I.transform.rotation;
            Game.Hold("d", 10);
            // Holding d for 10 frames must turn the ship by 10 to 120 degrees while the camera
            // stays centered on it.
            Assert.InRange(PlayerShip.I.transform.rotation - rotation, 10, 120);
            Assert.Equal(PlayerShip.Position, Camera.Center);

            HashSetCount(9);
            // Jumping to x = 150 generates new cells, raising the count from 9 to 15.
            PlayerShip.I.transform.Position = new Vector(150, 0);
            Game.Frame();
            HashSetCount(15);
            // A rock is active only when it is within 35 units, compared as squared distance
            // against 1225.
            Assert.All(Game.Objects<Rock>(), r => Assert.Equal(Vector.DistanceSqr(r.transform.Position, PlayerShip.Position) <= 35 * 35, r.physics.enabled && r.renderer.enabled));
        }

        static void HashSetCount(int cells)
        {
            Assert.Equal(cells, Game.Get<System.Collections.Generic.HashSet<Vector>>(LevelGenerator.I, "generatedCells").Count);
            // Each generated cell holds up to 25 rocks, and there must be at least one rock in
            // total.
            Assert.InRange(Game.Objects<Rock>().Count, 1, cells * 25);
        }

        [Fact]
        public void J5_CannonsFireBothSidesOnceASecondAfterAnUpgrade()
        {
            AtSea();
            Game.Press("space");
            // Before any upgrade, space fires nothing.
            Assert.Empty(Game.Objects<Bullet>());

            PlayerShip.UpgradeCannons();
            PlayerShip.UpgradeCannons();
            OpenWater();
            Game.Press("space");
            Assert.Equal(2, Game.Objects<Bullet>().Count);
            Game.Press("space");
            // A second press at once adds no bullets because the cannons are still reloading.
            Assert.Equal(2, Game.Objects<Bullet>().Count);

            Game.Frame(60);
            EnemyShip enemy = new EnemyShip();
            // The enemy sits 2.5 units to the ship's right, in a broadside's path. Twenty frames
            // give the shot time to hit.
            enemy.transform.Position = PlayerShip.Position + PlayerShip.I.transform.Right * 2.5f;
            GameWorld.seaScene.AddGameObject(enemy);
            float health = Game.Get<float>(enemy, "health");
            Game.Press("space");
            Game.Frame(20);
            Assert.True(Game.Get<float>(enemy, "health") < health);
        }

        [Fact]
        public void J6_EnemyShipsAppearOffScreenCloseInFireAndSink()
        {
            AtSea();
            OpenWater();
            for (int i = 0; i < 3; i++) PlayerShip.UpgradeSpeed();
            // Setting nextSpawnTime to now makes a ship spawn within two frames.
            Game.Set(EnemySpawner.I, "nextSpawnTime", Engine.TotalTime);
            Game.Frame(2);
            EnemyShip enemy = Assert.Single(Game.Objects<EnemyShip>());
            // The spawn lies beyond half the larger camera side, so it starts off screen.
            Assert.True(Vector.Distance(enemy.transform.Position, PlayerShip.Position) > System.Math.Max(Camera.Size.x, Camera.Size.y) / 2);
            Game.Frame(150);
            Assert.InRange(Vector.AngleBetween(enemy.transform.Forward, PlayerShip.Position - enemy.transform.Position), -30, 30);

            enemy.transform.rotation = 0;
            enemy.transform.Position = PlayerShip.Position + Vector.Up * 20;
            // Clearing nextShootTime lets the enemy fire at once. Its bullets are recognised by
            // their parent field.
            Game.Set(enemy, "nextShootTime", 0f);
            Game.Frame(2);
            Assert.Contains(Game.Objects<Bullet>(), b => Game.Get<GameObject>(b, "parent") == enemy);
            enemy.transform.rotation = 90;
            Game.Frame();
            // Turning the enemy 90 degrees off its target puts it into Fast.
            Assert.Equal(ShipSpeedMode.Fast, Game.Get<ShipSpeedMode>(enemy, "currentSpeedMode"));

            enemy.HitByBullet(1000);
            Game.Frame();
            Assert.Empty(Game.Objects<EnemyShip>());
            EnemyShip far = new EnemyShip();
            far.transform.Position = PlayerShip.Position + Vector.Right * 600;
            GameWorld.seaScene.AddGameObject(far);
            // An enemy 600 units away is removed within three frames.
            Game.Frame(3);
            Assert.Empty(Game.Objects<EnemyShip>());

            Game.Set(EnemySpawner.I, "nextSpawnTime", Engine.TotalTime);
            Game.Frame(2);
            Assert.Single(Game.Objects<EnemyShip>());
            EnemySpawner.DeleteEnemyShips();
            Game.Frame();
            Assert.Empty(Game.Objects<EnemyShip>());
        }
    }
}
