/*
 * xUnit tests of the engine's rules and of single game systems. Geometry, physics, vector, camera
 * and scene tests build transforms, shapes and scenes directly, installing a scene with
 * Engine.SetActiveScene instead of calling Game.Start. The small Probe and Counter classes record
 * collisions and Start calls. The remaining tests start a game and check ship ramming, bullet
 * teams, save round trips, quest text and ship stats.
 */
using GameEngine;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;

namespace PupperPirates.Tests
{
    public class Rules
    {
        /// <summary>
        /// Records every object it collides with, in order, so tests can see who got OnCollision
        /// and how often.
        /// </summary>
        class Probe : GameObject
        {
            public List<GameObject> hits = new List<GameObject>();
            public override void OnCollision(Collision info) => hits.Add(info.hitGameObject);
        }

        /// <summary>
        /// Makes a bare GameObject at (x, y) and returns its transform to anchor the shapes below.
        /// </summary>
        static Transform At(float x, float y)
        {
            GameObject o = new GameObject();
            o.transform.Position = new Vector(x, y);
            return o.transform;
        }

        [Fact]
        public void Geometry_ShapePairsIncludingTouchingEdges()
        {
            Rect rect = new Rect(At(0, 0), Vector.Zero, Vector.One * 2);
            // Rects of size 2 with centres 2 apart touch at a shared edge; 2.1 apart they don't.
            Assert.True(Geometry.AreCollidersTouching(rect, new Rect(At(2, 0), Vector.Zero, Vector.One * 2)));
            Assert.False(Geometry.AreCollidersTouching(rect, new Rect(At(2.1f, 0), Vector.Zero, Vector.One * 2)));
            Assert.False(Geometry.AreCollidersTouching(new Circle(At(3, 0), Vector.Zero, 2), rect));
            Assert.True(Geometry.AreCollidersTouching(new Circle(At(2.9f, 0), Vector.Zero, 2), rect));
            // Circles sized 1 and 2 whose centres are exactly 3 apart count as touching; 3.1 apart
            // they don't.
            Assert.True(Geometry.AreCollidersTouching(new Circle(At(0, 0), Vector.Zero, 1), new Circle(At(3, 0), Vector.Zero, 2)));
            Assert.False(Geometry.AreCollidersTouching(new Circle(At(0, 0), Vector.Zero, 1), new Circle(At(3.1f, 0), Vector.Zero, 2)));

            // Inverse shapes act as bounds that are touched only by reaching past their outline: a
            // circle sized 1 at (3, 3) stays inside the size-10 InverseRect, while one at x = 4.5
            // crosses it.
            InverseRect edge = new InverseRect(At(0, 0), Vector.Zero, Vector.One * 10);
            Assert.False(Geometry.AreCollidersTouching(new Circle(At(3, 3), Vector.Zero, 1), edge));
            Assert.True(Geometry.AreCollidersTouching(new Circle(At(4.5f, 0), Vector.Zero, 1), edge));
            InverseCircle ring = new InverseCircle(At(0, 0), Vector.Zero, 4);
            Assert.False(Geometry.AreCollidersTouching(new Circle(At(2, 0), Vector.Zero, 1), ring));
            // Inverse shapes are checked as either argument, with circles and rects.
            Assert.True(Geometry.AreCollidersTouching(ring, new Circle(At(3.5f, 0), Vector.Zero, 1)));
            Assert.False(Geometry.AreCollidersTouching(ring, new Rect(At(1, 0), Vector.Zero, Vector.One * 2)));
            Assert.True(Geometry.AreCollidersTouching(ring, new Rect(At(3, 0), Vector.Zero, Vector.One * 2)));
            // A size-10 rect reaches outside the ring of size 4, so they touch.
            Assert.True(Geometry.AreCollidersTouching(new Rect(At(0, 0), Vector.Zero, Vector.One * 10), ring));
            // The size-2 rect lies wholly inside the edge bounds, so there is no contact.
            Assert.False(Geometry.AreCollidersTouching(rect, edge));
            Assert.True(Geometry.AreCollidersTouching(edge, new Rect(At(4.5f, 0), Vector.Zero, Vector.One * 2)));

            // A point on the rect's left side gets the Left normal; a point near the InverseRect's
            // top gets Up.
            Assert.Equal(Vector.Left, rect.NormalVector(new Vector(-1, 0.2f)));
            Assert.Equal(Vector.Up, edge.NormalVector(new Vector(0, 4.9f)));
        }

        [Fact]
        public void Physics_SolidsStopAndBounceOthersPassAndBothHear()
        {
            Scene scene = new Scene();
            Probe wall = new Probe(), mover = new Probe(), ghost = new Probe();
            wall.transform.Position = new Vector(3, 0);
            // The wall is 1 wide and 10 tall, centred at x = 3; the mover and the ghost carry
            // circles of size 0.5.
            wall.physics.collisionBoxes = new Shape[] { new Rect(wall.transform, Vector.Zero, new Vector(1, 10)) };
            foreach (Probe p in new[] { wall, mover, ghost })
            {
                // All three start enabled and solid; the ghost is made non-solid afterwards.
                p.physics.enabled = p.physics.isSolid = true;
                scene.AddGameObject(p);
            }
            mover.physics.collisionBoxes = new Shape[] { new Circle(mover.transform, Vector.Zero, 0.5f) };
            mover.physics.bounciness = 0.5f;
            mover.physics.SetVelocity(Vector.Right * 20);
            ghost.physics.isSolid = false;
            ghost.transform.Position = new Vector(0, 3);
            ghost.physics.collisionBoxes = new Shape[] { new Circle(ghost.transform, Vector.Zero, 0.5f) };
            ghost.physics.SetVelocity(Vector.Right * 20);

            // CollidersTouching takes an offset to test a move before making it: with none the
            // pair is apart, and shifted 2.1 to the right the mover meets the wall with a normal
            // pointing back Left.
            Assert.Null(Physics.CollidersTouching(Vector.Zero, mover, wall));
            Collision touch = Physics.CollidersTouching(Vector.Right * 2.1f, mover, wall);
            Assert.Same(wall, touch.hitGameObject);
            Assert.Equal(Vector.Left, touch.normal);

            Engine.SetActiveScene(scene);
            // Over 15 frames the mover hits and rebounds: bounciness 0.5 turns 20 to the right
            // into 10 to the left, leaving it between -10 and 2.
            Game.Frame(15);
            Assert.InRange(mover.transform.Position.x, -10, 2);
            Assert.Equal(Vector.Left * 10, mover.physics.Velocity);
            // The non-solid ghost passes beyond x = 4, yet it and the wall both get OnCollision.
            Assert.True(ghost.transform.Position.x > 4);
            // The mover reports the wall once, and the wall's hits with repeats removed are the
            // mover, then the ghost.
            Assert.Equal(new GameObject[] { wall }, mover.hits);
            Assert.All(ghost.hits, h => Assert.Same(wall, h));
            Assert.Equal(new GameObject[] { mover, ghost }, wall.hits.Distinct());

            // An object caught inside a solid one can still leave it.
            mover.transform.Position = new Vector(3, 0);
            mover.physics.SetVelocity(Vector.Left * 5);
            // Starting at the wall's own position and moving left at 5, three frames must take it
            // below x = 3.
            Game.Frame(3);
            Assert.True(mover.transform.Position.x < 3);
        }

        [Fact]
        public void Ship_RammingARockFastHurtsButAnIslandDoesNot()
        {
            Game.Start();
            Game.Hub.ExitIsland();
            // Rocks near the hub are cleared so the only rock is the one placed 2 units to the
            // ship's right.
            Game.ClearRocks(Game.Hub.transform.Position, 15);
            Rock rock = new Rock(Vector.One * 2);
            rock.transform.Position = PlayerShip.Position + Vector.Right * 2;
            GameWorld.seaScene.AddGameObject(rock);
            // At speed 5 the ship rams that rock within 10 frames and loses health.
            PlayerShip.I.physics.SetVelocity(Vector.Right * 5);
            Game.Frame(10);
            Assert.True(PlayerShip.CurrentHealth < PlayerShip.MaxHealth);

            GameWorld.seaScene.RemoveGameObject(rock);
            // Repair restores full health before the second run, which heads at the hub from 4
            // units Down and must end more than 2.5 past the hub's y without damage.
            PlayerShip.Repair();
            PlayerShip.I.transform.Position = Game.Hub.transform.Position + Vector.Down * 4;
            PlayerShip.I.physics.SetVelocity(Vector.Up * 5);
            Game.Frame(10);
            Assert.Equal(PlayerShip.MaxHealth, PlayerShip.CurrentHealth);
            Assert.True(PlayerShip.Position.y > Game.Hub.transform.Position.y + 2.5f);
        }

        [Fact]
        public void Bullet_HurtsOtherTeamsOnlyButIsSpentOnAnySolid()
        {
            Game.Start();
            Enemy cat = new Enemy(), friend = new Enemy();
            foreach (Enemy e in new[] { cat, friend }) Engine.GetActiveScene().AddGameObject(e);
            Game.Frame();
            float health = Game.Get<float>(friend, "health");
            // One bullet belongs to the dog and the other to an enemy, and both hit the friend
            // enemy.
            Bullet hit = new Bullet(1, 10, Vector.Right, 10, PlayerDog.I), spared = new Bullet(1, 10, Vector.Right, 10, cat);
            hit.OnCollision(new Collision(friend, Vector.Zero, Vector.Up));
            Assert.Equal(health - 1, Game.Get<float>(friend, "health"));
            // The bullet from another enemy leaves the friend's health unchanged but is marked
            // dead, so it is spent on contact.
            spared.OnCollision(new Collision(friend, Vector.Zero, Vector.Up));
            Assert.Equal(health - 1, Game.Get<float>(friend, "health"));
            Assert.True(Game.Get<bool>(spared, "isDead"));
        }

        [Fact]
        public void Vector_RotationAnglesAndNormalizing()
        {
            Vector v = Vector.Right;
            // Rotate changes v itself: Right turned by 90 becomes (0, 1).
            v.Rotate(90);
            Assert.Equal(0, v.x, 5);
            Assert.Equal(1, v.y, 5);
            Assert.Equal(90, Vector.DifferenceVectorAngle(new Vector(2, 3), new Vector(2, 1)), 3);
            // AngleBetween is signed: Right to Down is +90, and Right to Up is -90.
            Assert.Equal(90, Vector.AngleBetween(Vector.Right, Vector.Down), 3);
            Assert.Equal(-90, Vector.AngleBetween(Vector.Right, Vector.Up), 3);
            Vector zero = Vector.Zero;
            // Normalizing a zero vector leaves it zero.
            zero.Normalize();
            Assert.Equal(Vector.Zero, zero);
            // (3, 4) has length 5, giving (0.6, 0.8).
            Assert.Equal(new Vector(0.6f, 0.8f), new Vector(3, 4).Normalized);
            // LerpDistance moves at most the given distance: from 0 toward 5 it stops at 1, and
            // from 4.5 it stops at the target instead of reaching 5.5.
            Assert.Equal(new Vector(1, 0), Vector.LerpDistance(Vector.Zero, new Vector(5, 0), 1));
            Assert.Equal(new Vector(5, 0), Vector.LerpDistance(new Vector(4.5f, 0), new Vector(5, 0), 1));
            // Projecting (3, 4) onto a Right vector of length 2 gives (3, 0), unaffected by that
            // length.
            Assert.Equal(new Vector(3, 0), new Vector(3, 4).Project(Vector.Right * 2));

            // With the transform at (10, 0), turned 90 and sized 2, Forward is Down and Right is
            // Left. World (10, 4), 4 units away, maps to local (2, 0), the distance halved by the
            // size.
            Transform t = At(10, 0);
            t.rotation = 90;
            t.Size = Vector.One * 2;
            Assert.Equal(0, (t.Forward - Vector.Down).Magnitude, 5);
            Assert.Equal(0, (t.Right - Vector.Left).Magnitude, 5);
            Assert.Equal(0, (t.ToLocalSpace(new Vector(10, 4)) - new Vector(2, 0)).Magnitude, 5);
        }

        [Fact]
        public void Camera_MapsWorldAndWindowBothWays()
        {
            // With a height of 20 world units across the window, one unit is client.Height / 20
            // pixels (36 for a 720-pixel-high client). The visible width follows the window's
            // aspect ratio.
            Camera.Center = new Vector(10, 5);
            Camera.Height = 20;
            Size client = Engine.Window.ClientSize;
            Assert.Equal(new Vector(client.Width / 2f, client.Height / 2f), Camera.WorldPosToScreen(Camera.Center));
            Assert.Equal(client.Height / 20f, Camera.WorldSizeToScreen(1));
            Assert.Equal(20, Camera.Size.y, 3);
            Assert.Equal(20f * client.Width / client.Height, Camera.Size.x, 3);
            Vector world = new Vector(-3, 7);
            // A world point sent to the screen and back returns to within 3 decimals.
            Assert.Equal(0, (Camera.ScreenPosToWorld(Camera.WorldPosToScreen(world)) - world).Magnitude, 3);
            // One unit Down from the centre lands lower on screen than the middle row.
            Assert.True(Camera.WorldPosToScreen(Camera.Center + Vector.Down).y > client.Height / 2f);
        }

        /// <summary>
        /// Counts Start calls so the test can see a re-added object start again.
        /// </summary>
        class Counter : GameObject
        {
            public int starts;
            public override void Start() => starts++;
        }

        [Fact]
        public void Scene_StartsOnceAppliesRemovalsFirstAndSortsByLayer()
        {
            Scene scene = new Scene();
            Engine.SetActiveScene(scene);
            Counter front = new Counter(), back = new Counter();
            front.renderer.Layer = Layers.Character;
            back.renderer.Layer = Layers.Background;
            scene.AddGameObject(front);
            // Adding the same object twice before a frame still starts it once, and the scene
            // lists Background before Character whatever the order added.
            scene.AddGameObject(front);
            scene.AddGameObject(back);
            Game.Frame(2);
            Assert.Equal(1, front.starts);
            Assert.Equal(new GameObject[] { back, front }, scene.GetAllGameObjects());

            // Removing and re-adding front within one frame keeps it in the scene, and it starts a
            // second time.
            scene.RemoveGameObject(front);
            scene.AddGameObject(front);
            Game.Frame();
            Assert.Contains(front, scene.GetAllGameObjects());
            Assert.Equal(2, front.starts);
        }

        [Fact]
        public void SaveManager_RoundTripsEveryItemType()
        {
            Game.Start();
            Item[] items = { new GearBelt(3), new GearBoots(4), new GearCollar(5), new GearHat(6), new WeaponMusket(7), new WeaponPistol(8), new WeaponShotgun(9), new Treasure() };
            // The items fill slots 0 to 7 in order, so after loading each slot is compared with
            // the item at the same index.
            foreach (Item item in items) PlayerDog.I.AddItemToInv(item);
            SaveManager.Save();
            Game.Start(false);
            for (int i = 0; i < items.Length; i++)
            {
                Item loaded = PlayerDog.Inventory.Items[i];
                Assert.IsType(items[i].GetType(), loaded);
                // Type, name, level, price and image must all come back; belt potion slots and
                // weapon damage are checked after the loop.
                Assert.Equal(new object[] { items[i].ItemName, items[i].ItemLevel, items[i].SellPrice, items[i].animation.CurrentImage },
                             new object[] { loaded.ItemName, loaded.ItemLevel, loaded.SellPrice, loaded.animation.CurrentImage });
            }
            GearBelt belt = (GearBelt)PlayerDog.Inventory.Items[0];
            Assert.Equal(((GearBelt)items[0]).PotionSlots, belt.PotionSlots);
            Assert.Equal(((Weapon)items[4]).Damage, ((Weapon)PlayerDog.Inventory.Items[4]).Damage);
            // Slot 8 was never filled and stays empty after loading.
            Assert.Null(PlayerDog.Inventory.Items[8]);
        }

        [Fact]
        public void Quest_TextFollowsTheQuestState()
        {
            Game.Start();
            Assert.StartsWith("You have no active quests", Quest.UpdateQuestText());
            Quest.GenerateQuest();
            // Once a quest exists, no { placeholder remains in the text.
            Assert.DoesNotContain("{", Quest.UpdateQuestText());
            PlayerDog.I.AddItemToInv(Quest.GetQuestItem);
            // Carrying the quest item switches the text to the hand-in message.
            Assert.Equal("You have found the " + Quest.GetQuestItem.ItemName + "! Return to the Main Hub to get a reward.", Quest.UpdateQuestText());
            Quest.AbandonQuest();
            // Abandoning also takes the quest item away from the dog.
            Assert.False(PlayerDog.I.HasQuestItem);
        }

        [Fact]
        public void PlayerShip_StatsFollowLevelsAndSpeedModesStopAtTheEnds()
        {
            Game.Start();
            // A new ship has 100 health, no cannons and animation image 0.
            Assert.Equal(100, PlayerShip.MaxHealth);
            Assert.Equal(0, Game.Get<int>(PlayerShip.I, "cannonCount"));
            Assert.Equal(0, PlayerShip.I.animation.Index);
            for (int i = 0; i < 12; i++)
            {
                PlayerShip.UpgradeHealth();
                PlayerShip.UpgradeCannons();
            }
            // Health upgrades stop at level 10, and max and current health both reach 500; the
            // cannon upgrades leave 9 cannons and switch the ship to image 1.
            Assert.Equal(10, PlayerShip.HealthLevel);
            Assert.Equal(500, PlayerShip.MaxHealth, 3);
            Assert.Equal(500, PlayerShip.CurrentHealth, 3);
            Assert.Equal(9, Game.Get<int>(PlayerShip.I, "cannonCount"));
            Assert.Equal(1, PlayerShip.I.animation.Index);

            PlayerShip.I.ChangeSpeedMode(ShipSpeedMode.Fast);
            // Fast gives speed 5, and cycling Faster from Fast stays at Fast.
            Assert.Equal(5, Game.Get<float>(PlayerShip.I, "currentSpeed"), 3);
            PlayerShip.I.CycleSpeedMode(ShipSpeedModeDirection.Faster);
            Assert.Equal(ShipSpeedMode.Fast, PlayerShip.CurrentSpeedMode);
            PlayerShip.I.ChangeSpeedMode(ShipSpeedMode.Slow);
            // Cycling Slower from Slow stays at Slow, whose speed of 1.25 is a quarter of Fast's.
            PlayerShip.I.CycleSpeedMode(ShipSpeedModeDirection.Slower);
            Assert.Equal(ShipSpeedMode.Slow, PlayerShip.CurrentSpeedMode);
            Assert.Equal(1.25f, Game.Get<float>(PlayerShip.I, "currentSpeed"), 3);
        }
    }
}
