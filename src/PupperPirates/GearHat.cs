/*
 * Creates a hat item whose boost is health, shown with one of two pictures picked at random.
 * GetItemStat's line through (1, 20) and (20, 400) climbs 20 per level, so level 10 gives 200,
 * shifted by up to 10 either way. The picture index is saved before the Gear fields and restored
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameEngine;
using System.Drawing;

namespace PupperPirates
{
    class GearHat : Gear
    {
        List<Image> hatVariations;
        int chosenImageIndex;

        public GearHat(int itemLevel) : base(itemLevel)
        {
            //Create list if null
            if (hatVariations == null)
            {
                hatVariations = new List<Image>();
                hatVariations.Add(Resources.GetImage("Items/gearHat3.png"));
                hatVariations.Add(Resources.GetImage("Items/gearHat4.png"));
            }

            itemName = GetItemAdjective() + " Hat";
            itemDescription = "Captain Woofers' signature hat.";

            //Gets health with level with a base modifier
            health = GetItemStat(itemLevel, 20, 400, Rng.NextFloat(-10, 10));

            chosenImageIndex = Rng.NextInt(0, hatVariations.Count);
            UpdateImage();

            // Hats are sized smaller than the other gear before the aspect ratio is fitted to the
            // picture.
            transform.Size = new Vector(1.5f, 1.5f);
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
            animation.AddImage(hatVariations[chosenImageIndex]);
        }

        public override void SaveItem()
        {
            SaveManager.WriteInt(chosenImageIndex);
            base.SaveItem();
        }

        public override void LoadItem()
        {
            // Must match SaveItem's order: the index first, then the base fields.
            chosenImageIndex = SaveManager.ReadInt();
            UpdateImage();
            base.LoadItem();
        }
    }
}
