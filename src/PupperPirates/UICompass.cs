/*
 * Draws a compass in the top-right corner whose needle circles the compass centre and points
 * toward the current objective. Each update picks a target and a source position from the quest
 * state and the active scene. It then normalises the offset between them and places and rotates
 * the needle along that direction.
 */
using GameEngine;
using System.Drawing;
using System;

namespace PupperPirates {
    internal class UICompass : UIImage {
        UIImage objectiveCompassNeedle;

        public UICompass() : base(Resources.GetImage("UI/compass.png"), new Vector(176, 180), Vector.Zero) {
            objectiveCompassNeedle = new UIImage(Resources.GetImage("UI/compass arrow.png"), new Vector(32, 24), Vector.Zero);
        }

        public override void FrameUpdate() {
            base.FrameUpdate();
            position = new Vector(Engine.Window.Width - size.x - 5, 5);

            objectiveCompassNeedle.position = position + new Vector(80, 30);
            // Radius in pixels at which the needle's centre sits from the compass centre.
            int distance = 40;

            Vector target = Vector.Zero;
            Vector sourcePosition = Vector.Zero;

            // While the quest item is held or no quest is active, the needle leads back toward the
            // first island and its quest giver. Otherwise it leads toward the quest's target
            // island.
            if (PlayerDog.I.HasQuestItem || !Quest.QuestIsActive) {
                // At sea the ship's position is the source; on land it is the dog's position.
                if (Engine.GetActiveScene() == GameWorld.seaScene) {
                    target = LevelGenerator.I.Islands[0].transform.Position;
                    sourcePosition = PlayerShip.Position;
                }
                else {
                    if (Engine.GetActiveScene() == LevelGenerator.I.Islands[0].IslandScene) {
                        target = NPCQuestGiver.Position;
                    }
                    else {
                        // On any other island the target is that island's ship.
                        target = Island.IslandPlayerIsOn.FakeIslandShip.transform.Position;
                    }
                    sourcePosition = PlayerDog.Position;
                }
            }
            else {
                if (Engine.GetActiveScene() == GameWorld.seaScene) {
                    target = Quest.TargetIsland.transform.Position;
                    sourcePosition = PlayerShip.Position;
                }
                else {
                    if (Engine.GetActiveScene() == Quest.TargetIsland.IslandScene) {
                        // On the second generated island the target is the boss; on other target
                        // islands it is the treasure chest.
                        if (Engine.GetActiveScene() == LevelGenerator.I.Islands[1].IslandScene) {
                            target = Boss.I.transform.Position;
                        }
                        else {
                            target = Island.IslandPlayerIsOn.TreasureChest.transform.Position;
                        }
                    }
                    else {
                        target = Island.IslandPlayerIsOn.FakeIslandShip.transform.Position;
                    }
                    sourcePosition = PlayerDog.Position;
                }
            }

            Vector targetDirection = target - sourcePosition;
            // Only the direction matters, so the offset is normalised to length 1 before it is
            // scaled by distance.
            targetDirection.Normalize();

            // Needle centre = compass centre + direction * 40. For example, direction (1, 0) with
            // the 176-wide compass at x 100 gives 100 + 88 + 40 = 228.
            float xVal = this.position.x + this.size.x / 2 + targetDirection.x * distance;
            float yVal = this.position.y + this.size.y / 2 + targetDirection.y * distance;

            // Subtracting half the needle size puts the needle's centre, not its top-left corner,
            // on that point.
            xVal -= objectiveCompassNeedle.size.x / 2;
            yVal -= objectiveCompassNeedle.size.y / 2;

            objectiveCompassNeedle.position = new Vector(xVal, yVal);
            // Rotation follows the same direction vector used for placement, plus 180 degrees.
            objectiveCompassNeedle.rotation = Vector.DifferenceVectorAngle(Vector.Zero, targetDirection) + 180;
        }

        public override void Draw(Graphics graphics) {
            base.Draw(graphics);
            objectiveCompassNeedle.Draw(graphics);
        }
    }
}
