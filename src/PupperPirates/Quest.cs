/*
 * Holds the single current quest as static state. GenerateQuest picks a random unvisited island, a
 * new quest item and a text template, or the boss island and boss item when the boss lives and the
 * ship may enter. QuestDescription and UpdateQuestText fill {0} with the item name and {1} with
 * the island name. CompleteQuest pays coins and drops an item, while AbandonQuest only clears the
 * active flag and leaves the old item and island set.
 */
using GameEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PupperPirates
{
    static class Quest
    {
        static Island targetIsland;
        static QuestItem questItem;
        static List<string> questTextVariant;
        static string questDescription;
        static bool questIsActive;
        static Item itemReward;
        static int coinReward;

        public static Island TargetIsland { get { return targetIsland; } }
        public static QuestItem GetQuestItem { get { return questItem; } }
        public static string QuestDescription
        {
            get
            {
                // Before any quest is generated questItem is null, and the template is returned
                // untouched.
                if (questItem != null)
                    return questDescription.Replace("{0}", questItem.ItemName).Replace("{1}", targetIsland.Name);
                else
                    return questDescription;
            }
        }
        public static bool QuestIsActive { get { return questIsActive; } }
        public static Item ItemReward { get { return itemReward; } }

        public static void GenerateQuest()
        {
            questIsActive = true;
            questItem = new QuestItem(false);
            targetIsland = LevelGenerator.I.GetRandomIsland();
            // Templates are built once, on the first call.
            if (questTextVariant == null)
            {
                questTextVariant = new List<string>();
                questTextVariant.Add("I seem to have lost my {0}. I think the last time I had it was on {1}. Will you check it out for me?");
                questTextVariant.Add("The other day I was visiting {1}, but I think I lost my {0} on it. Would you be a good boy and go fetch?");
                questTextVariant.Add("Oh no! Where is my {0}? Maybe I lost it on {1}, will you get it for me?");
                questTextVariant.Add("I have lost my {0} on {1}. Don't worry, it's conveniently packed in a sack that differentiates it from other items.");
            }
            questDescription = questTextVariant[Rng.NextInt(0, questTextVariant.Count)];
            // Overrides the random choice; Islands[1] is the second island added to the
            // generator's list.
            if (!Boss.Dead && PlayerShip.CanEnterBossIsland)
            {
                targetIsland = LevelGenerator.I.Islands[1];
                questItem = new QuestItem(true);
                questDescription = "You are strong enough! Please go to {1} and bring back {0}!";
            }
        }

        public static void CompleteQuest()
        {
            questIsActive = false;
            // Coins scale with Luck and truncate, e.g. 150 * 1.2 = 180.
            coinReward = (int)(Rng.NextFloat(100f, 200f) * PlayerDog.Luck);
            // Reward level is the dog's average item level plus a bonus from Rng.NextInt(3, 7).
            // The item drops 1 to 1.5 units from the quest giver.
            itemReward = Item.RandomItem(PlayerDog.GetAverageItemLevel() + Rng.NextInt(3, 7));
            itemReward.RandomSpawnLocation(NPCQuestGiver.Position, 1, 1.5f);
            Engine.GetActiveScene().AddGameObject(itemReward);
            PlayerDog.Coins += coinReward;
            PlayerDog.I.RemoveQuestFromInv();
        }

        public static string UpdateQuestText()
        {
            string questText;
            if (!questIsActive)
                questText = "You have no active quests. Try talking to Quinn the Questgiver to see if someone needs your help.";
            else if (PlayerDog.I.HasQuestItem)
                questText = "You have found the {0}! Return to the Main Hub to get a reward.";
            else
                questText = questDescription;
            // The inactive message has no placeholders and questItem may still be null then, so
            // substitution runs only for an active quest.
            if (questIsActive)
                questText = questText.Replace("{0}", questItem.ItemName).Replace("{1}", targetIsland.Name);
            return questText;
        }

        public static void AbandonQuest()
        {
            questIsActive = false;
            PlayerDog.I.RemoveQuestFromInv();
        }
    }
}
