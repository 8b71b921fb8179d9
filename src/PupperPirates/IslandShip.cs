/*
 * Acts as the boat docked at an island. Using it closes the shop window and returns the player to
 * the sea through the island recorded as the one the player is on. Each frame, its picture and
 * size follow the player's ship upgrades.
 */
using GameEngine;
using System;
using System.Drawing;

namespace PupperPirates
{
    class IslandShip : GameObject, IUsable
    {
        public IslandShip()
        {
            animation.AddImage("Ships/row-boat.png");
            animation.AddImage("Ships/playerShipEmpty.png");

            renderer.Layer = Layers.BackgroundObject;
            transform.Size = new Vector(6, 6);
            transform.MatchAspectRatio(animation.CurrentImage.Size);


            physics.enabled = true;
            physics.isSolid = true;

            physics.showPhysicsBox = false;
        }

        public float GetUseDistance()
        {
            return transform.Size.y + 1;
        }

        public override void Update()
        {
            // Above 3 total upgrade levels, it shows the player ship picture at size 6; otherwise
            // it shows the row boat at size 4. The aspect ratio is then refitted to the picture.
            animation.Index = PlayerShip.TotalUpgradeLevel > 3 ? 1 : 0;
            transform.Size = Vector.One * (PlayerShip.TotalUpgradeLevel > 3 ? 6 : 4);
            transform.MatchAspectRatio(animation.CurrentImage.Size);

            base.Update();
        }

        public void Use()
        {
            UIShop.Close();
            Island.IslandPlayerIsOn.ExitIsland();
        }
    }
}
