/*
 * Holds the shop's item entries in a ScriptableObject list and serves lookups by item name from a
 * dictionary built lazily from that list. Marking items bought, or resetting them, replaces list
 * entries with new entries whose isBought flag is changed. It then rebuilds the dictionary so
 * GetItems returns the new entries. InitBoughtItemValue applies the player's saved bought list
 * from GameController.
 */
using System.Collections.Generic;
using UnityEngine;
using GameSparks.Api.Requests;

/// <summary>
/// Item list for the shop.
/// </summary>
[CreateAssetMenu(fileName = "ItemList", menuName = "BattingClash/ItemList", order = 4)]
public class ItemList : ScriptableObject
{
    //All the items in the game to be used in shop
    public List<ItemListNameData> availableItemsList;

    //the dictionary for all the items in the game
    private Dictionary<SlotItemName, ItemListData> availableItems;
    private List<SlotItemName> savedBoughtValue;

    /// <summary>
    /// Builds the dictionary only on first use; later list changes are seen only after
    /// ReInitAllItemsDictionary. Add throws ArgumentException if two entries share an item name.
    /// </summary>
    public void InitAllItemsDictionary()
    {
        if (availableItems == null)
        {
            var availableItemCount = availableItemsList.Count;

            availableItems = new Dictionary<SlotItemName, ItemListData>();

            for (int i = 0; i < availableItemCount; i++)
            {
                availableItems.Add(availableItemsList[i].itemName, availableItemsList[i].data);
            }
        }
    }

    /// <summary>
    /// Rebuilds on every call, replacing the earlier dictionary; it runs after each change to the
    /// list so that lookups match the list.
    /// </summary>
    public void ReInitAllItemsDictionary()
    {
        var availableItemCount = availableItemsList.Count;

        availableItems = new Dictionary<SlotItemName, ItemListData>();

        for (int i = 0; i < availableItemCount; i++)
        {
            availableItems.Add(availableItemsList[i].itemName, availableItemsList[i].data);
        }
    }

    /// <summary>
    /// A name missing from the dictionary throws KeyNotFoundException from the indexer.
    /// </summary>
    public ItemListData GetItems(SlotItemName name)
    {
        InitAllItemsDictionary();

        return availableItems[name];
    }

    public void InitBoughtItemValue()
    {
        ShowSavedItemListData();

        Debug.LogError("#show data");

        // A null bought list counts as 0, so nothing is marked. Items already marked bought stay
        // marked, because nothing is cleared first.
        var listCount = GameController.Controller().DataManager.GamePlayer.ItemBoughtList?.Count ?? 0;
        savedBoughtValue = new List<SlotItemName>();

        Debug.LogError("#before if check");

        if (GameController.Controller().DataManager.GamePlayer.ItemBoughtList != null)
        {
            Debug.LogError("#in if check");
            for (int i = 0; i < listCount; i++)
            {
                Debug.LogError("#infor loop: "+ i );
                BuyItemFromItemList(GameController.Controller().DataManager.GamePlayer.ItemBoughtList[i]);
            }

            Debug.LogError("#first");
        }
    }

    /// <summary>
    /// Replaces every entry whose name matches with a new entry that copies its fields and sets
    /// isBought, then rebuilds the whole dictionary. If no entry matches, the list is unchanged but
    /// the dictionary is still rebuilt. Each call walks the full list, so marking n saved items
    /// scans the list n times.
    /// </summary>
    public void BuyItemFromItemList(SlotItemName itemName)
    {
        var availableItemCount = availableItemsList.Count;

        for (int i = 0; i < availableItemCount; i++)
        {
            if (availableItemsList[i].itemName == itemName)
            {
                ItemListNameData listNameData = new ItemListNameData();
                ItemListData listData = new ItemListData();

                listData.name = availableItemsList[i].data.name;
                listData.itemID = availableItemsList[i].data.itemID;
                listData.buffDescription = availableItemsList[i].data.buffDescription;
                listData.prefab = availableItemsList[i].data.prefab;
                listData.material = availableItemsList[i].data.material;
                listData.textureOffset = availableItemsList[i].data.textureOffset;
                listData.fragmentType = availableItemsList[i].data.fragmentType;
                listData.valueCoin = availableItemsList[i].data.valueCoin;
                listData.valueFragment = availableItemsList[i].data.valueFragment;
                listData.tier = availableItemsList[i].data.tier;
                listData.isBought = true;

                listNameData.itemName = availableItemsList[i].itemName;
                listNameData.data = listData;

                availableItemsList[i] = listNameData;
            }
        }

        ReInitAllItemsDictionary();
    }
    /// <summary>
    /// Uses the same copy-and-replace as BuyItemFromItemList, but for every entry and with isBought
    /// false.
    /// </summary>
    public void ResetAllBoughtItem()
    {
        var availableItemCount = availableItemsList.Count;
        for (int i = 0; i < availableItemCount; i++)
        {
            ItemListNameData listNameData = new ItemListNameData();
            ItemListData listData = new ItemListData();

            listData.name = availableItemsList[i].data.name;
            listData.itemID = availableItemsList[i].data.itemID;
            listData.buffDescription = availableItemsList[i].data.buffDescription;
            listData.prefab = availableItemsList[i].data.prefab;
            listData.material = availableItemsList[i].data.material;
            listData.textureOffset = availableItemsList[i].data.textureOffset;
            listData.fragmentType = availableItemsList[i].data.fragmentType;
            listData.valueCoin = availableItemsList[i].data.valueCoin;
            listData.valueFragment = availableItemsList[i].data.valueFragment;
            listData.tier = availableItemsList[i].data.tier;
            listData.isBought = false;

            listNameData.itemName = availableItemsList[i].itemName;
            listNameData.data = listData;

            availableItemsList[i] = listNameData;
        }

        ReInitAllItemsDictionary();
    }

    /// <summary>
    /// Writes each name in the player's saved bought list to the log; a null list logs nothing.
    /// </summary>
    private void ShowSavedItemListData()
    {
        var listCount = GameController.Controller().DataManager.GamePlayer.ItemBoughtList?.Count ?? 0;

        for (int i = 0; i < listCount; i++)
        {
            Debug.Log("#ItemList: " + GameController.Controller().DataManager.GamePlayer.ItemBoughtList[i]);
        }
    }
}
