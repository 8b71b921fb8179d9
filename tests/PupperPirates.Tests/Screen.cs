/*
 * Checks the on-screen parts of the game: the compass needle, the audio engine, the debug window
 * and the physics outlines. Each test drives a shared Game helper to start a run, move the dog or
 * ship and advance frames. It then reads internal fields by name to compare what is drawn or
 * played with the world state. Audio master volume and collision outlines are changed and then
 * checked, and the music test sets its volume back afterwards.
 */
using GameEngine;
using IrrKlang;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace PupperPirates.Tests
{
    public class Screen
    {
        static void AssertPointsAlong(UIImage needle, Vector direction)
        {
            // The expected needle angle is the direction's angle measured against the zero vector,
            // so only the direction matters, not its length.
            float expected = Vector.DifferenceVectorAngle(direction, Vector.Zero);
            // Folding the difference into 0 up to 360 accepts a needle that is off by whole turns.
            // For example, a rotation of 450 against an expected 90 gives 360, which folds to 0
            // and passes. A needle is accepted only when it is at most 0.5 degrees past the
            // expected angle.
            Assert.InRange(((needle.rotation - expected) % 360 + 360) % 360, 0, 0.5f);
        }

        [Fact]
        public void J20_CompassPointsToTheObjective()
        {
            Game.Start();
            Game.DogAt(0, 10);
            UIImage needle = Game.Get<UIImage>(Game.World<UICompass>("uiCompass"), "objectiveCompassNeedle");
            AssertPointsAlong(needle, NPCQuestGiver.Position - PlayerDog.Position);

            // After leaving the hub and before any quest exists, the needle points from the ship
            // back to the hub. Once a quest is generated it points at the target island.
            Game.Hub.ExitIsland();
            Game.Frame();
            AssertPointsAlong(needle, Game.Hub.transform.Position - PlayerShip.Position);
            Quest.GenerateQuest();
            Game.Frame();
            AssertPointsAlong(needle, Quest.TargetIsland.transform.Position - PlayerShip.Position);

            Quest.TargetIsland.Use();
            Game.Frame();
            AssertPointsAlong(needle, Quest.TargetIsland.TreasureChest.transform.Position - PlayerDog.Position);
            // Islands[1] is left out because that island refuses entry, as the Sea tests show. On
            // a non-target island the needle leads the dog back to its ship rather than to
            // treasure.
            Island other = LevelGenerator.I.Islands.Find(i => i != Quest.TargetIsland && i != Game.Hub && i != LevelGenerator.I.Islands[1]);
            other.Use();
            Game.Frame();
            AssertPointsAlong(needle, other.FakeIslandShip.transform.Position - PlayerDog.Position);
        }

        [Fact]
        public void J21_NamedSoundsAndSceneMusicReachTheAudioEngineUnlessMuted()
        {
            Game.Start();
            Dictionary<string, string> files = Game.Get<Dictionary<string, string>>(typeof(Audio), "assignedAudioFiles");
            // The audio table must name exactly 20 files, and each one must load as a resource.
            Assert.Equal(20, files.Count);
            foreach (string file in files.Values) Assert.NotNull(Resources.GetAudio(file));
            Assert.Equal(0.5f, Audio.OneOffSound("cannonShot", SoundType.Audio, false, 0.5f).Volume);

            // The sounds field holds one list per SoundType, indexed by the enum's integer value.
            List<ISound> music = Game.Get<List<ISound>[]>(typeof(Audio), "sounds")[(int)SoundType.Music];
            Game.Hub.ExitIsland();
            Game.Frame();
            // Leaving the hub starts exactly one music track. Calling Use on the hub finishes it
            // right away, with no frame in between.
            ISound sailing = Assert.Single(music, s => !s.Finished);
            Game.Hub.Use();
            Assert.True(sailing.Finished);

            // With music muted, leaving the hub must start no track at all. The finally block
            // restores full volume so that later tests see normal audio.
            Audio.SetMasterVolume(0, SoundType.Music);
            try
            {
                Game.Hub.ExitIsland();
                Game.Frame();
                Assert.DoesNotContain(music, s => !s.Finished);
            }
            finally { Audio.SetMasterVolume(1, SoundType.Music); }
        }

        [Fact]
        public void J22_EngineMessagesShowOnTopOfTheDebugWindowUntilCleared()
        {
            Resources.GetAudio("missing.mp3");
            Resources.GetFontFamily("missing.ttf");
            DebugWindow window = Game.Get<DebugWindow>(typeof(GameEngine.Debug), "window");
            TextBox lines = Game.Get<TextBox>(window, "debugList");
            Assert.True(window.Visible);
            // The font lookup ran after the audio lookup, yet its message comes first, so the
            // newest message sits on top.
            Assert.StartsWith("No font found with name: missing.ttf\r\nNo audio found with name: missing.mp3", lines.Text);
            Game.Get<Button>(window, "button_clear").PerformClick();
            Assert.Equal("", lines.Text);
        }

        [Fact]
        public void J24_CollisionShapesAreOutlinedWhileShowPhysicsBoxIsOn()
        {
            // Centering the camera on the origin fixes where world points land on the 1280 by 720
            // bitmap.
            Camera.Center = Vector.Zero;
            GameObject thing = new GameObject();
            // The rect is 2 wide around the origin, so its left edge is at x = -1. The circle has
            // radius 3, so its edge is at (0, 3).
            thing.physics.collisionBoxes = new Shape[] { new Rect(thing.transform, Vector.Zero, Vector.One * 2), new Circle(thing.transform, Vector.Zero, 3) };
            using (Bitmap bitmap = new Bitmap(1280, 720))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Vector rectEdge = Camera.WorldPosToScreen(new Vector(-1, 0));
                Vector circleEdge = Camera.WorldPosToScreen(new Vector(0, 3));
                graphics.Clear(Color.Black);
                thing.renderer.Render(graphics);
                Assert.True(RedNear(bitmap, rectEdge));
                Assert.True(RedNear(bitmap, circleEdge));

                graphics.Clear(Color.Black);
                // Outlines are drawn by default. Turning showPhysicsBox off must leave the rect
                // edge unpainted.
                thing.physics.showPhysicsBox = false;
                thing.renderer.Render(graphics);
                Assert.False(RedNear(bitmap, rectEdge));
            }
        }

        /// <summary>
        /// Tests a 3 by 3 block around the point to allow for rounding to whole pixels. GetPixel
        /// throws if the point is within one pixel of the bitmap's edge.
        /// </summary>
        static bool RedNear(Bitmap bitmap, Vector point)
        {
            for (int x = -1; x <= 1; x++)
                for (int y = -1; y <= 1; y++)
                    if (bitmap.GetPixel((int)point.x + x, (int)point.y + y).ToArgb() == Color.Red.ToArgb()) return true;
            return false;
        }
    }
}
