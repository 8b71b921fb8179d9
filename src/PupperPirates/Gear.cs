/*
 * Holds the stat boosts that wearable items give the player and moves them to and from the save
 * stream. Each subclass sets the boosts it provides in its own constructor, and the rest keep
 * their default of zero. SaveItem and LoadItem handle these five fields in the same order and then
 * pass to the base Item fields, so the two methods must change together.
 */
using GameEngine;

namespace PupperPirates
{
    abstract class Gear : Item
    {
        protected static string[] gearAdjectives;

        //Player boosts
        protected float luck;
        protected float health;
        protected int potionSlots;
        protected float speed;
        protected float potionHealModifier;

        //Gather data
        public float Luck { get { return luck; } }
        public float Health { get { return health; } }
        public float Speed { get { return speed;  } }
        public int PotionSlots { get { return potionSlots; } }
        public float PotionHealModifier { get { return potionHealModifier; } }

        public Gear(int itemLevel)
        {
            // Level 1 gives 10 and level 20 gives 20, plus or minus 5, scaled by luck.
            this.itemLevel = itemLevel;
            // GetItemStat draws a straight line through (1, 10) and (20, 20), so level 10 gives
            // about 14.7 before the random offset. The result is multiplied by the player's luck
            // and truncated to an int.
            sellPrice = (int)(GetItemStat(itemLevel, 10, 20, Rng.NextFloat(-5, 5)) * PlayerDog.Luck);
        }

        public override void SaveItem()
        {
            SaveManager.WriteFloat(luck);
            SaveManager.WriteFloat(health);
            SaveManager.WriteInt(potionSlots);
            SaveManager.WriteFloat(speed);
            SaveManager.WriteFloat(potionHealModifier);
            base.SaveItem();
        }

        public override void LoadItem()
        {
            luck = SaveManager.ReadFloat();
            health = SaveManager.ReadFloat();
            potionSlots = SaveManager.ReadInt();
            speed = SaveManager.ReadFloat();
            potionHealModifier = SaveManager.ReadFloat();
            base.LoadItem();
        }
    }
}
