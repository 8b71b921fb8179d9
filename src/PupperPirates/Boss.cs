/*
 * Boss is a larger Enemy with one fixed sprite, three overlapping collision circles and fixed
 * stats. Its Start replaces Enemy.Start, so health and speed do not scale with item level. It
 * exposes the most recently constructed boss and a settable Dead flag statically. When it dies, it
 * drops the quest item near its body.
 */
using GameEngine;

namespace PupperPirates
{
    class Boss : Enemy
    {
        private static Boss i;
        private static bool dead = false;
        public static Boss I => i;
        public static bool Dead { get => dead; set => dead = value; }

        public Boss()
        {
            i = this;
            transform.Size *= 3;
            animation.ClearImages();
            animation.AddImage(Resources.GetImage("Characters/Cat7.png"));

            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Zero, 1.5f),
                new Circle(transform, new Vector(0.22f,0), 1.3f),
                new Circle(transform, new Vector(-0.2f,0), 1.1f),
            };
        }

        public override void Start()
        {
            weapon = new BossWeapon();
            health = 1000;
            speed = 5;

            stopDistance = 15;
            minDistanceBeforeMove = 25;
            moveBackDistance = 5;
        }

        public override void Die()
        {
            // Runs the Enemy death step first. That step may drop loot and removes the boss from
            // the active scene before the quest item is added.
            base.Die();
            Dead = true;

            Quest.GetQuestItem.RandomSpawnLocation(transform.Position, 3, 4);
            Engine.GetActiveScene().AddGameObject(Quest.GetQuestItem);
        }
    }
}
