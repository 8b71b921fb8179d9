/*
 * Creates a belt whose boosts are potion slots and potion healing, both scaled by item level, and
 * shows one of three belt pictures chosen at random. The chosen picture index is saved ahead of
 * the shared gear fields and read back in the same order. After it is read, the image is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameEngine;
using System.Drawing;

namespace PupperPirates
{
    class GearBelt : Gear
    {
        List<Image> beltVariations;
        int chosenImageIndex;

        public GearBelt(int itemLevel) : base(itemLevel)
        {
            //Create list if null
            if (beltVariations == null)
            {
                beltVariations = new List<Image>();
                beltVariations.Add(Resources.GetImage("Items/gearBelt1.png"));
                beltVariations.Add(Resources.GetImage("Items/gearBelt2.png"));
                beltVariations.Add(Resources.GetImage("Items/gearBelt3.png"));
            }

            itemName = GetItemAdjective() + " Belt";
            itemDescription = "A cute belt with a pouch for your potions.";

            // Rises in a line from 0.1 at level 1 to 1 at level 20, with up to 0.05 either way.
            // Slots run from 1 at level 1 to 20 at level 20, plus a rounded bonus of 0 to 2.
            potionHealModifier = GetItemStat(itemLevel, 0.1f, 1, Rng.NextFloat(-0.05f, 0.05f));

            //Gets potion slots with level with a base modifier
            potionSlots = (int)Math.Round(GetItemStat(itemLevel, 1, 20, Rng.NextFloat(0, 2)));           

            // The index is kept so the same picture can be restored on load. UpdateImage must run
            // before the aspect ratio is matched, because that step reads the current image.
            chosenImageIndex = Rng.NextInt(0, beltVariations.Count);
            UpdateImage();

            transform.Size = new Vector(2, 2);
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
            animation.AddImage(beltVariations[chosenImageIndex]);
        }

        public override void SaveItem()
        {
            SaveManager.WriteInt(chosenImageIndex);
            base.SaveItem();
        }

        public override void LoadItem()
        {
            // Read first because SaveItem wrote it before the Gear and Item fields. LoadNewItem
            // builds the belt at level 1, and this call then replaces its random stats and
            // picture.
            chosenImageIndex = SaveManager.ReadInt();
            UpdateImage();
            base.LoadItem();
        }
    }
}
