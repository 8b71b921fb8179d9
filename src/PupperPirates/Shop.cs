using GameEngine;

namespace PupperPirates
{
    /// <summary>
    /// Shop state exists only after RerollShop; the other methods use its inventory and prices.
    /// </summary>
    static class Shop
    {
        static Inventory inventory;

        static Item[] items;
        static int shopStockAmount;

        static float buyModifier;

        static int potionCost;

        public static void RerollShop()
        {
            potionCost = 100;
            buyModifier = 0.4f;
            inventory = new Inventory();
            shopStockAmount = Rng.NextInt(20, 25);
            for (var i = 0; i < shopStockAmount; i++)
                inventory.AddItem(Item.RandomItem(PlayerDog.GetAverageItemLevel() + Rng.NextInt(-3, 2)));
        }

        public static void SellItem(Item item)
        {
            PlayerDog.I.RemoveItemFromInv(item);
            inventory.AddItem(item);
            // Selling pays the full SellPrice and buying costs 2.5 times it, so a buy and a sale
            // back lose coins.
            PlayerDog.Coins += (int)item.SellPrice;
        }

        public static void BuyItem(Item item)
        {
            // The check and the charge use the same 0.4 factor; the charge truncates, e.g. a
            // SellPrice of 37 costs 92 coins.
            if((item.SellPrice / buyModifier) <= PlayerDog.Coins)
            {
                PlayerDog.I.AddItemToInv(item);
                inventory.RemoveItem(item);
                PlayerDog.Coins -= (int)(item.SellPrice / buyModifier);
            }
        }

        public static void SellAllTreasure()
        {
            // Items are taken out of the inventory first and then passed to SellItem, which tries
            // to remove them again.
            foreach (Item item in PlayerDog.Inventory.RemoveAllTreasureItems())
                SellItem(item);
        }

        public static void RefillPotions()
        {
            if(potionCost <= PlayerDog.Coins)
            {
                PlayerDog.CurrentPotionCount = PlayerDog.MaxPotionAmount;
                PlayerDog.Coins -= potionCost;
            }
        }
    }
}
