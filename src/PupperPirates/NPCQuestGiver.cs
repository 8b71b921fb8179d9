/*
 * The quest-giving NPC. Using it starts a quest when none is active, completes the quest when the
 * player dog holds the quest item, and opens the quest menu. The last constructed instance is held
 * statically so its position can be read through Position.
 */
using GameEngine;
using System.Drawing;

namespace PupperPirates
{
    class NPCQuestGiver : NPC, IUsable
    {
        static NPCQuestGiver i;
        /// <summary>
        /// Reading this before any NPCQuestGiver has been constructed throws a
        /// NullReferenceException.
        /// </summary>
        public static Vector Position => i.transform.Position;

        public NPCQuestGiver(Scene scene) : base(scene)
        {
            i = this;
            animation.AddImage(Resources.GetImage("Characters/DOGNPC_Quinn.png"));

            renderer.Layer = Layers.ForgroundObject;

            transform.Size = new Vector(2.75f, 2.75f);
            transform.MatchAspectRatio(this.animation.CurrentImage.Size);
            transform.Position = new Vector(3, -5);

            physics.enabled = true;
            physics.isSolid = true;
            physics.showPhysicsBox = false;
            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Left * 0.1f, 0.55f),
                new Circle(transform, Vector.Right * 0.2f, 0.55f),
            };

            name = "Quinn The Quest Giver";
        }

        public void Use()
        {
            if (!Quest.QuestIsActive) Quest.GenerateQuest();

            if (PlayerDog.I.HasQuestItem)
            {
                Quest.CompleteQuest();
            }

            // The menu opens on every use, whether or not a quest was started or completed.
            UIQuestMenu.I.enabled = true;
        }

        public float GetUseDistance()
        {
            return 3;
        }
    }
}
