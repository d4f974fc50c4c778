/*
 * Builds the shop's two fixed catalogues once, in the constructor: five coin packs and five RP
 * packs. Each pack is made through a helper that looks up its sprite by pack name from
 * SpriteManager. Coin packs carry a points price as well as a taka price, while RP packs get zero
 * for it. The getters return the same list objects every time, so a caller that edits one changes
 * it for every later caller.
 */
using System.Collections.Generic;

public class ShopDataFactory
{
    private List<ShopItemBase> coinPackList;
    private List<ShopItemBase> pechaPackList;

    public ShopDataFactory()
    {
        coinPackList = new List<ShopItemBase>();
        // Packs at the same taka price share a charge ID across both lists; for example, 2f uses
        // the same ID for the medium coin pack and the medium RP pack.
        coinPackList.Add(CoinPack("Mini Coin Pack", 1000, 0.5f, "fiftyc", 10));
        coinPackList.Add(CoinPack("Small Coin Pack", 2500, 1f, "onec", 20));
        coinPackList.Add(CoinPack("Medium Coin Pack", 6000, 2f, "SMS", 50));
        coinPackList.Add(CoinPack("Large Coin Pack", 16000, 5f, "fivec", 120));
        coinPackList.Add(CoinPack("Mega Coin Pack", 35000, 10f, "tenc", 250));

        pechaPackList = new List<ShopItemBase>();
        pechaPackList.Add(PechaPack("Mini RP Pack", 5, 0.5f, "fiftyc"));
        pechaPackList.Add(PechaPack("Small RP Pack", 10, 1f, "onec"));
        pechaPackList.Add(PechaPack("Medium RP Pack", 25, 2f, "SMS"));
        pechaPackList.Add(PechaPack("Large RP Pack", 70, 5f, "fivec"));
        pechaPackList.Add(PechaPack("Mega RP Pack", 150, 10f, "tenc"));
    }

    private ShopItemBase CoinPack(string name, int amount, float takaPrice, string chargeID, int velrolorPointPrice)
    {
        // The sprite lookup runs during construction, so SpriteManager must already be available
        // when a ShopDataFactory is made.
        return new ShopItemBase(name, "Coins", amount, SpriteManager.Controller().GetCoinSpriteFromList(name), takaPrice, chargeID, velrolorPointPrice);
    }

    private ShopItemBase PechaPack(string name, int amount, float takaPrice, string chargeID)
    {
        return new ShopItemBase(name, "VP", amount, SpriteManager.Controller().GetPechaSpriteFromList(name), takaPrice, chargeID, 0);
    }

    public List<ShopItemBase> GetCoinPackList()
    {
        return coinPackList;
    }

    public List<ShopItemBase> GetPechaPackList()
    {
        return pechaPackList;
    }
}
