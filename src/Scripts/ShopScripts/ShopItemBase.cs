/*
 * Read-only shop entry. The constructor fixes its name, short label, amount, sprite, taka price,
 * taka charge ID and points price, and the properties only read these back, so changing an item
 * means building a new one.
 */
using UnityEngine;

public class ShopItemBase
{
    private int itemAmount;
    private Sprite itemImage;
    private string itemName;
    private string shortName;
    private float takaPrice;
    private string takaChargeID;
    /// <summary>
    /// ShopDataFactory sets this to zero for every RP pack.
    /// </summary>
    private int velrolorPointPrice;

    public ShopItemBase(string itemName, string shortName, int itemAmount, Sprite itemImage, float takaPrice, string takaChargeID, int velrolorPointPrice)
    {
        this.itemName = itemName;
        this.shortName = shortName;
        this.itemAmount = itemAmount;
        this.itemImage = itemImage;
        this.takaPrice = takaPrice;
        this.takaChargeID = takaChargeID;
        this.velrolorPointPrice = velrolorPointPrice;
    }

    public int ItemAmount { get { return itemAmount; } }
    public Sprite ItemImage { get { return itemImage; } }
    public string ItemName { get { return itemName; } }
    public string ShortName { get { return shortName; } }
    public float TakaPrice { get { return takaPrice; } }
    public string TakaChargeID { get { return takaChargeID; } }
    public int VelrolorPointPrice { get { return velrolorPointPrice; } }
}
