/*
 * An NPC with a sprite, solid two-circle collision and a 90-degree rotation. Using it within its
 * use distance of 3 opens the character menu.
 */
using GameEngine;

namespace PupperPirates
{
    class NPCShipUpgrade : NPC, IUsable
    {
        /// <summary>
        /// Unlike NPCGameSave and NPCQuestGiver, this constructor sets no position.
        /// </summary>
        public NPCShipUpgrade(Scene scene) : base(scene)
        {
            animation.AddImage(Resources.GetImage("Characters/DOGNPC_Sheryl.png"));

            renderer.Layer = Layers.ForgroundObject;

            transform.Size = new Vector(2.2f, 2.2f);
            transform.MatchAspectRatio(this.animation.CurrentImage.Size);
            transform.rotation = 90;

            physics.enabled = true;
            physics.isSolid = true;
            physics.showPhysicsBox = false;
            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Left * 0.1f, 0.55f),
                new Circle(transform, Vector.Right * 0.2f, 0.55f),
            };

            name = "Sheryl the Ship Upgrader";
        }

        public void Use()
        {
            UICharacterMenu.Open();
        }

        public float GetUseDistance()
        {
            return 3;
        }
    }
}
