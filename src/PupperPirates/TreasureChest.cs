/*
 * A solid chest that reports a use distance of 3. On use it opens once, swaps to its open image
 * and scatters treasure around itself, plus the current quest item on the quest's island and
 * sometimes an enemy.
 */
using GameEngine;
using System;

namespace PupperPirates
{
    class TreasureChest : GameObject, IUsable
    {
        bool isOpen;
        Island island;

        int minimumAmountOfTreasure = 5;
        int maximumAmountOfTreasure = 10;

        float minimumThrowDistance = 1f;
        float maximumThrowDistance = 1.5f;

        public TreasureChest(Island island)
        {
            animation.AddImage(Resources.GetImage("Objects/treasureChest.png"));
            animation.AddImage(Resources.GetImage("Objects/treasureChestOpen.png"));
            renderer.Layer = Layers.Object;
            transform.Size = Vector.One * 2;
            physics.collisionBoxes = new Shape[] { new Rect(transform, Vector.Zero, transform.Size) };
            physics.enabled = true;
            physics.isSolid = true;
            physics.showPhysicsBox = false;
            this.island = island;
        }

        void OpenChest()
        {
            // Later uses do nothing, so loot drops only once.
            if (isOpen)
                return;

            animation.Next();

            // The count scales with Luck and truncates, e.g. 7.5 * 1.2 = 9.
            int amountOfTreasure = (int)(Rng.NextFloat(minimumAmountOfTreasure, maximumAmountOfTreasure) * PlayerDog.Luck);

            for (int i = 0; i < amountOfTreasure; i++)
            {
                var treasure = new Treasure();
                treasure.RandomSpawnLocation(transform.Position, 3, 4);
                Engine.GetActiveScene().AddGameObject(treasure);
            }

            // The island comparison runs first, so with no quest generated (target null) a chest
            // on an island never reads the null quest item; boss items are never dropped here.
            if (Quest.TargetIsland == island && !Quest.GetQuestItem.BossItem)
            {
                Quest.GetQuestItem.RandomSpawnLocation(transform.Position, 3, 4);
                Engine.GetActiveScene().AddGameObject(Quest.GetQuestItem);
            }

            // Roughly a one-in-ten chance of an enemy 3 to 4 units away.
            if(Rng.NextFloat(0, 1) < 0.1f)
            {
                Enemy enemy = new Enemy();
                enemy.transform.Position = transform.Position + Rng.OnUnitCircle * Rng.NextFloat(3f, 4f);
                Engine.GetActiveScene().AddGameObject(enemy);
            }

            isOpen = true;
        }

        public float GetUseDistance()
        {
            return 3;
        }

        public void Use()
        {
            OpenChest();
        }
    }
}
