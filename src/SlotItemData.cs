/*
 * Stores a serialized list of item entries and answers prefab lookups by item name through a
 * dictionary built from that list on the first lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SlotItemData", menuName = "BattingClash/SlotItemData", order = 3)]
[System.Serializable]

public class SlotItemData : ScriptableObject
{
    public List<SlotItemInfos> slotItemInfos;
    Dictionary<SlotItemName, GameObject> slotItemInfoMapping;
    public GameObject GetslotItemPrefab(SlotItemName itemName)
    {
        // The map is built only once, so later runtime edits to slotItemInfos are not seen, and an
        // unknown name throws KeyNotFoundException.
        CreatingSlotItemMap();
        return slotItemInfoMapping[itemName];
    }

    private void CreatingSlotItemMap()
    {
        if (slotItemInfoMapping == null)
        {
            int slotItemInfoLength = slotItemInfos.Count;
            slotItemInfoMapping = new Dictionary<SlotItemName, GameObject>();

            for (int i = 0; i < slotItemInfoLength; i++)
            {
                // Add throws ArgumentException if two entries share an itemNameEnum.
                slotItemInfoMapping.Add(slotItemInfos[i].itemNameEnum, slotItemInfos[i].prefab);

            }
        }
    }
}
