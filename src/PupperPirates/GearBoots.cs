/*
 * Creates a boots item whose only boost is speed, drawn from one of four pictures at random. Speed
 * follows GetItemStat's line from 1 at level 1 to 4 at level 20, so level 10 gives about 2.4, each
 * shifted by up to 0.5. The chosen picture index is saved before the gear fields and restored
 * first on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameEngine;
using System.Drawing;

namespace PupperPirates
{
    class GearBoots : Gear
    {
        List<Image> bootsVariations;
        int chosenImageIndex;

        public GearBoots(int itemLevel) : base(itemLevel)
        {
            //Create list if null
            if (bootsVariations == null)
            {
                bootsVariations = new List<Image>();
                bootsVariations.Add(Resources.GetImage("Items/gearBoots1.png"));
                bootsVariations.Add(Resources.GetImage("Items/gearBoots2.png"));
                bootsVariations.Add(Resources.GetImage("Items/gearBoots3.png"));
                bootsVariations.Add(Resources.GetImage("Items/gearBoots4.png"));
            }

            itemName = GetItemAdjective() + " Boots";
            itemDescription = "A pair of boots for your small paws.";

            //Gets the speed with level with a base modifier
            speed = GetItemStat(itemLevel, 1, 4, Rng.NextFloat(-0.5f, 0.5f));

            // The stored index lets LoadItem rebuild the same picture later.
            chosenImageIndex = Rng.NextInt(0, bootsVariations.Count);
            UpdateImage();

            transform.Size = new Vector(2, 2);
            // Runs after UpdateImage, because it needs the picture that was just added.
            transform.MatchAspectRatio(animation.CurrentImage.Size);

            physics.enabled = true;
            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Zero, 0.5f),
            };
        }

        private void UpdateImage()
        {
            animation.ClearImages();
            animation.AddImage(bootsVariations[chosenImageIndex]);
        }

        public override void SaveItem()
        {
            SaveManager.WriteInt(chosenImageIndex);
            base.SaveItem();
        }

        public override void LoadItem()
        {
            // The read order must mirror SaveItem: the index first, then the Gear and Item fields
            // through the base call.
            chosenImageIndex = SaveManager.ReadInt();
            UpdateImage();
            base.LoadItem();
        }
    }
}
