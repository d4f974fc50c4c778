/*
 * Keeps saved chest records in a dictionary keyed by each record's key. Callers can add or
 * overwrite a record, read the whole map, or delete by slot id.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ChestSaveData
{
    [SerializeField] private Dictionary<int,SaveChest> saveChestList;

    public ChestSaveData()
    {
        saveChestList = new Dictionary<int,SaveChest>();
    }

    /// <summary>
    /// A record with an existing key overwrites the old one instead of being added again, so Add
    /// never throws on a repeated key.
    /// </summary>
    public void AddChestToSave(SaveChest saveChest)
    {
        if (saveChestList.ContainsKey(saveChest.key))
        {
            saveChestList[saveChest.key] = saveChest;
        }
        else
        {
            saveChestList.Add(saveChest.key,saveChest);
        }
    }

    public Dictionary<int,SaveChest> GetSavedChest()
    {
        return saveChestList;
    }

    /// <summary>
    /// A slot id that is not present leaves the map unchanged.
    /// </summary>
    public void RemoveChestData(int slotId)
    {
        Debug.LogError(slotId);
        if (saveChestList.ContainsKey(slotId))
        {
            Debug.LogError(slotId);
            saveChestList.Remove(slotId);
            Debug.Log(saveChestList.Count);
        }
        
    }
}
