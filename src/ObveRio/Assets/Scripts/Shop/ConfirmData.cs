/*
 * Holds an item's cost, quantity, names and sprites as one value.
 */
using UnityEngine;

public struct ConfirmData
{
    public string itemCost;
    public string itemQuantity;
    public string itemName;
    public string shortName;
    public Sprite itemSprite;
    public Sprite itemCurrency;
}
