/*
 * A quest item with a random name from a shared list, or a fixed boss-item name, plus a fixed
 * description and a small round collider.
 */
using GameEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PupperPirates
{
    class QuestItem : Item
    {
        static List<string> questItemNames;
        bool bossItem;

        public string ItemName { get { return itemName; } }
        public bool BossItem { get { return bossItem; } }

        public QuestItem(bool isBossItem)
        {
            bossItem = isBossItem;
            // The name list is static and built by the first instance.
            if (questItemNames == null)
                questItemNames = new List<string>
                {
                    "vacuum cleaner", "brush", "turkey", "plastic ball", "teddy bear", "knife", "banana", "puppy", "toy", "human", "scooby snack", "lasagna", "glasses", "scarf", "anime figurine", "princess",
                    "muffin"
                };
            // A random name is still drawn for boss items, then overwritten.
            itemName = GetRandomQuestItemName();
            if(isBossItem)
                itemName = "the Fat Cat's head";
            itemDescription = "Bring this item to Quinn the Quest Giver for a reward!";
            animation.AddImage(Resources.GetImage("Objects/QuestItem.png"));
            renderer.Layer = Layers.Object;
            physics.enabled = true;
            physics.showPhysicsBox = false;
            // A single circle of radius 0.5 at the item's centre.
            physics.collisionBoxes = new Shape[] { new Circle(transform, Vector.Zero, 0.5f) };
        }

        public string GetRandomQuestItemName()
        {
            return questItemNames[Rng.NextInt(0, questItemNames.Count)];
        }
    }
}
