/*
 * Creates a collar item whose boost is luck, shown with one of four pictures picked at random.
 * Luck rises from 0.05 at level 1 to 1 at level 20, give or take 0.01, so level 10 gives about
 * 0.5. The sell price set in Gear uses the player's current luck, not this collar's value. The
 * picture index is saved ahead of the shared fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameEngine;
using System.Drawing;

namespace PupperPirates
{
    class GearCollar : Gear
    {
        List<Image> collarVariations;
        int chosenImageIndex;

        public GearCollar(int itemLevel) : base(itemLevel)
        {
            //Create list if null
            if (collarVariations == null)
            {
                collarVariations = new List<Image>();
                collarVariations.Add(Resources.GetImage("Items/GearCollar1.png"));
                collarVariations.Add(Resources.GetImage("Items/GearCollar2.png"));
                collarVariations.Add(Resources.GetImage("Items/GearCollar3.png"));
                collarVariations.Add(Resources.GetImage("Items/GearCollar4.png"));
            }

            itemName = GetItemAdjective() + " Collar";
            itemDescription = "So you don't get lost. Also increases your luck";

            //Gets luck with level with a base modifier
            luck = GetItemStat(itemLevel, 0.05f, 1, Rng.NextFloat(-0.01f, 0.01f));

            // Kept so LoadItem can show the same collar again.
            chosenImageIndex = Rng.NextInt(0, collarVariations.Count);
            UpdateImage();

            transform.Size = new Vector(2, 2);
            // Must follow UpdateImage, because the aspect ratio is read from the current image.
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
            animation.AddImage(collarVariations[chosenImageIndex]);
        }

        public override void SaveItem()
        {
            SaveManager.WriteInt(chosenImageIndex);
            base.SaveItem();
        }

        public override void LoadItem()
        {
            // Read before base.LoadItem because SaveItem wrote it before the Gear and Item fields.
            chosenImageIndex = SaveManager.ReadInt();
            UpdateImage();
            base.LoadItem();
        }
    }
}
