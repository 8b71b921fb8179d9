/*
 * An NPC that saves the game when used, with a use distance of 4. It plays a sound and shows
 * "(SAVED)" on a second label line for 3 seconds afterwards.
 */
using GameEngine;
using System;
using System.Drawing;

namespace PupperPirates
{
    class NPCGameSave : NPC, IUsable
    {
        /// <summary>
        /// Engine time until which the saved line shows; it defaults to 0.
        /// </summary>
        float SavedTextRemoveTime;
        public NPCGameSave(Scene scene) : base(scene)
        {
            animation.AddImage(Resources.GetImage("Characters/DOGNPC_Gabe.png"));

            renderer.Layer = Layers.ForgroundObject;

            transform.Size = new Vector(1.75f, 1.75f);
            transform.MatchAspectRatio(this.animation.CurrentImage.Size);
            transform.Position = new Vector(3, -5);
            transform.rotation = 180;

            physics.enabled = true;
            physics.isSolid = true;
            physics.showPhysicsBox = false;
            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Left * 0.1f, 0.55f),
                new Circle(transform, Vector.Right * 0.2f, 0.55f),
            };
        }

        public override void Update()
        {
            // The name is rebuilt before base.Update copies it into the label, so the suffix drops
            // once TotalTime passes the removal time.
            name = "Gabe the Gamesaver" + ((Engine.TotalTime < SavedTextRemoveTime) ? Environment.NewLine + "(SAVED)" : "");
            base.Update();
        }

        public void Use()
        {
            audio.Play("saveSound", SoundType.Audio, false, 0.5f);
            // Example: a use at 100 seconds shows the line until 103.
            SavedTextRemoveTime = Engine.TotalTime + 3;
            SaveManager.Save();
        }

        public float GetUseDistance()
        {
            return 4;
        }
    }
}
