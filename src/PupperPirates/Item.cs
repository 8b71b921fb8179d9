using System;
using GameEngine;

namespace PupperPirates
{
    /// <summary>
    /// Base class for anything the player can pick up, sell and save. It handles inventory state
    /// and the item save format.
    /// </summary>
    abstract class Item : GameObject
    {
        bool isInInventory;

        protected int sellPrice;

        protected string itemName;
        protected string itemDescription;

        //The stats for each item will be interpolated between two values depending on their level
        protected const int lvlA = 1;
        /// <summary>
        /// GetItemStat maps level 1 to valA and level 20 to valB along a straight line. Levels
        /// outside 1 to 20 extrapolate past those values.
        /// </summary>
        protected const int lvlB = 20;

        protected int itemLevel;

        public string ItemName { get { return itemName; } }
        public int ItemLevel { get { return itemLevel; } }
        public float SellPrice { get { return sellPrice; } }
        public string Description { get { return itemDescription; } }

        public void Pickup() 
        {
            audio.Play("pickupItem", SoundType.Audio, false, 0.2f);
            isInInventory = true; 
            // The item is removed from the scene while it is held, and Drop adds it back.
            Engine.GetActiveScene().RemoveGameObject(this);
        }

        public void Drop() 
        {
            isInInventory = false; 
            Engine.GetActiveScene().AddGameObject(this);
            transform.Position = PlayerDog.Position;
        }

        /// <summary>
        /// Get an item stat between two values given its level, has a random range to account for item quality
        /// </summary>
        public float GetItemStat(int itemLevel, float valA, float valB, float randomRange)
        {
            // For example, with valA = 1 and valB = 20, the slope is (1-20)/(1-20) = 1. Level 10
            // then gives 10, before randomRange is added.
            float slope = (valA - valB) / (lvlA - lvlB);
            float interceptB = valA - slope * lvlA;

            return (slope * itemLevel + interceptB) + randomRange;
        }

        public static Item RandomItem(int itemLevel)
        {
            // The range is 1 to 8, giving the seven rolls 1 to 7, assuming the upper bound is
            // excluded as in the other index picks.
            int roll = Rng.NextInt(1, 8);

            Item item;
            if (roll == 1)
            {
                item = new WeaponShotgun(itemLevel);
            }
            else if (roll == 2)
            {
                item = new WeaponPistol(itemLevel);
            }
            else if (roll == 3)
            {
                item = new WeaponMusket(itemLevel);
            }
            else if (roll == 4)
            {
                item = new GearBelt(itemLevel);
            }
            else if (roll == 5)
            {
                item = new GearHat(itemLevel);
            }
            else if (roll == 6)
            {
                item = new GearBoots(itemLevel);
            }
            else//roll == 7
            {
                item = new GearCollar(itemLevel);
            }

            return item;
        }

        public void RandomSpawnLocation(Vector spawnPoint, float minDistance, float maxDistance)
        {
            transform.Position = spawnPoint + Rng.OnUnitCircle * Rng.NextFloat(minDistance, maxDistance);
        }

        /// <summary>
        /// Returns an array containing all of the possible item types for saving/ loading purposes
        /// </summary>
        private static Type[] GetItemSaveTypeArray()
        {
            // A saved item's type is stored as its position in this array plus one. Reordering or
            // inserting entries changes how existing saves are read back.
            return new Type[] { typeof(GearBelt), typeof(GearBoots), typeof(GearCollar), typeof(GearHat), typeof(WeaponMusket), typeof(WeaponPistol), typeof(WeaponShotgun), typeof(Treasure) };
        }

        public static void SaveItem(Item item)
        {
            Type[] types = GetItemSaveTypeArray();

            //Save a value for if there is an item or not
            if (item == null)
            {
                // A 0 byte marks an empty slot, and LoadNewItem returns null when it reads it.
                SaveManager.WriteByte(0);
                return;
            }

            Type itemType = item.GetType();
            //Loop through all possible types
            for (int i = 0; i < types.Length; i++)
            {
                //If the type is a match
                if (types[i] == itemType)
                {
                    //We use 0 as false and 1+ as the index 
                    SaveManager.WriteByte((byte)(i + 1));
                    item.SaveItem();
                    return;
                }//If the type does not match any item in the type array
                else if (i == types.Length - 1)
                {
                    // A type that is not in the array is written as 0, so it loads back as an
                    // empty slot.
                    SaveManager.WriteByte(0);
                }
            }
        }

        /// <summary>
        /// Returns a new item instance of the same type that was written to the file
        /// </summary>
        public static Item LoadNewItem()
        {
            Type[] types = GetItemSaveTypeArray();

            Item item = null;

            //Check first byte for a value
            byte itemValue = SaveManager.ReadByte();

            //Return null of there is no item to load
            if (itemValue == 0) return null;

            //Get the type to load using the Item Type index which is 1 less than what we wrote
            Type type = types[itemValue - 1];

            //Return the appropriate type
            if (type == typeof(GearBelt))
            {
                // Items are built at level 1 only to create the object. LoadItem then overwrites
                // the stats, name, price and level that were rolled. The item's own random rolls
                // still run.
                item = new GearBelt(1);
            }
            if (type == typeof(GearBoots))
            {
                item = new GearBoots(1);
            }
            if (type == typeof(GearCollar))
            {
                item = new GearCollar(1);
            }
            if (type == typeof(GearHat))
            {
                item = new GearHat(1);
            }
            if (type == typeof(WeaponMusket))
            {
                item = new WeaponMusket(1);
            }
            if (type == typeof(WeaponPistol))
            {
                item = new WeaponPistol(1);
            }
            if (type == typeof(WeaponShotgun))
            {
                item = new WeaponShotgun(1);
            }
            if (type == typeof(Treasure))
            {
                item = new Treasure();
            }

            // This reads subclass fields first, then Gear fields, then Item fields, mirroring the
            // order SaveItem writes them in.
            item.LoadItem();

            return item;
        }

        public virtual void SaveItem()
        {
            // The field order must match LoadItem.
            SaveManager.WriteBool(isInInventory);
            SaveManager.WriteInt(sellPrice);
            SaveManager.WriteString(itemName);
            SaveManager.WriteString(itemDescription);
            SaveManager.WriteInt(itemLevel);
        }

        public virtual void LoadItem()
        {
            isInInventory = SaveManager.ReadBool();
            sellPrice = SaveManager.ReadInt();
            itemName = SaveManager.ReadString();
            itemDescription = SaveManager.ReadString();
            itemLevel = SaveManager.ReadInt();
        }

        protected static string GetItemAdjective()
        {
            // This array is rebuilt on every call. The index is taken over its full length.
            string[] adjectives = new string[] { "Old", "Antique", "Cool", "Fabulous", "Excellent", "Glorious", "Stylish", "Efficient", "Fast", "Large", "Small", "Tiny", "Cute" };

            return adjectives[Rng.NextInt(0, adjectives.Length)];
        }
    }
}
