/*
 * Creates a sellable gem item picked at random from four named pictures. The gem's name and
 * description come from the chosen dictionary entry. The entry's position is the only extra value
 * saved, ahead of the base Item fields. LoadItem reads it back first and rebuilds the picture.
 */
using GameEngine;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PupperPirates
{
    class Treasure : Item
    {
        int minPrice, maxPrice;

        /// <summary>
        /// Holds all variations of treasure the player can find and their names
        /// </summary>
        static Dictionary<string, Image> treasureItems;

        /// <summary>
        /// -1 means no gem has been picked yet; the constructor always replaces it.
        /// </summary>
        int imageIndex = -1;

        public Treasure()
        {
            minPrice = 20;
            maxPrice = 30;
            // A roll between 20 and 30 is multiplied by the player's luck and truncated. For
            // example, 25.7 with luck 1.2 gives 30.
            sellPrice = (int)(Rng.NextFloat(minPrice, maxPrice) * PlayerDog.Luck);

            //Create list if null
            if (treasureItems == null)
            {
                treasureItems = new Dictionary<string, Image>();
                treasureItems.Add("Diamond", Resources.GetImage("Items/gemBlue.png"));
                treasureItems.Add("Emerald", Resources.GetImage("Items/gemGreen.png"));
                treasureItems.Add("Ruby", Resources.GetImage("Items/gemRed.png"));
                treasureItems.Add("Topaz", Resources.GetImage("Items/gemYellow.png"));
            }

            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Zero, 0.5f),
            };
            physics.showPhysicsBox = false;
            physics.enabled = true;

            imageIndex = Rng.NextInt(0, treasureItems.Count);
            UpdateImage();

            renderer.Layer = Layers.Object;
        }

        private void UpdateImage()
        {
            animation.ClearImages();

            // ElementAt walks the dictionary to the entry at imageIndex, so the saved index picks
            // the picture by its place in the dictionary.
            var treasureItem = treasureItems.ElementAt(imageIndex);
            animation.AddImage(treasureItem.Value);

            // During LoadItem these are set here and then overwritten by base.LoadItem with the
            // saved name and description.
            itemName = treasureItem.Key;
            itemDescription = "A shiny " + treasureItem.Key;
        }

        public override void SaveItem()
        {
            SaveManager.WriteInt(imageIndex);
            base.SaveItem();
        }

        public override void LoadItem()
        {
            imageIndex = SaveManager.ReadInt();
            UpdateImage();
            base.LoadItem();
        }
    }
}
