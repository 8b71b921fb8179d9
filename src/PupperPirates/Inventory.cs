/*
 * A fixed 36-slot item array in which empty slots are null. Items go into the first empty slot and
 * are removed by reference, and the bulk removals return what they took out. Save and Load walk
 * every slot in order through Item.SaveItem and Item.LoadNewItem, one call per slot whether empty
 * or not, so each loaded slot matches the order written.
 */
using GameEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PupperPirates
{
    class Inventory : ISavable
    {
        private Item[] items;
        private int maxItems;
        
        public Item[] Items => items;

        public Inventory()
        {
            maxItems = 36;
            items = new Item[maxItems];
        }

        /// <summary>
        /// Returns false when all 36 slots are taken, and the item is then not stored. Nothing
        /// stops the same item from filling two slots.
        /// </summary>
        public bool AddItem(Item item)
        {

            for (int i = 0; i < maxItems; i++)
            {
                if (items[i] == null)
                {
                    items[i] = item;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clears only the first slot holding this exact reference; if the item is absent, nothing
        /// happens.
        /// </summary>
        public void RemoveItem(Item item)
        {
            for (int i = 0; i < maxItems; i++)
            {
                if (items[i] == item)
                {
                    items[i] = null;
                    return;
                }
            }
        }

        public Item[] RemoveAllTreasureItems()
        {
            List<Item> removedItems = new List<Item>();

            for (int i = 0; i < maxItems; i++)
            {
                if (items[i] is Treasure)
                {
                    removedItems.Add(items[i]);
                    items[i] = null;
                }
            }

            return removedItems.ToArray();
        }

        /// <summary>
        /// Keeps QuestItems in their slots and removes everything else, Treasure included.
        /// </summary>
        public Item[] RemoveAllItems()
        {
            List<Item> removedItems = new List<Item>();

            for (int i = 0; i < maxItems; i++)
            {
                if (!(items[i] is QuestItem) && Items[i] != null)
                {
                    removedItems.Add(items[i]);
                    items[i] = null;
                }
            }

            return removedItems.ToArray();
        }
        
        /// <summary>
        /// Each round moves one randomly chosen remaining entry into the result until none are
        /// left. The inventory itself is not changed.
        /// </summary>
        public List<Item> Shuffle(Item[] unshuffledItems)
        {
            List<Item> unshuffled = unshuffledItems.ToList();
            List<Item> shuffledItems = new List<Item>();

            while (unshuffled.Count >= 1)
            {
                Item randomItem = unshuffled[Rng.NextInt(0, unshuffled.Count)];
                shuffledItems.Add(randomItem);
                unshuffled.Remove(randomItem);
            }

            return shuffledItems;
        }

        public void Save()
        {
            for (int i = 0; i < items.Length; i++)
            {
                Item.SaveItem(items[i]);
            }
        }

        public void Load()
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = Item.LoadNewItem();
            }
        }

        /// <summary>
        /// Empties every slot without returning the items.
        /// </summary>
        public void SaveReset()
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = null;
            }
        }
    }
}
