/*
 * One inventory slot for a chest type. SetInventoryChest binds it to a chest list from the
 * InventoryController and shows the count and the first chest's sprite, or the disable panel when
 * the list is empty. A click passes the current chest to the controller and lights both glows, and
 * ResetGlow turns them off. RemoveChestFromList drops one chest and saves the chest inventory.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryChestItem : MonoBehaviour
{
    public Button button;
    public Image bigChestGlow;
    public TextMeshProUGUI chestNumber;
    public TextMeshProUGUI chestWeight;
    public Image chestImage;
    public GameObject glowImageGo;
    public GameObject disablePanel;

    private InventoryController m_InventoryController;
    private ChestBase m_ChestBase;
    private List<ChestBase> m_ChestList;
    private int m_ChestCount;

    private void Start()
    {
        button.onClick.AddListener(() => 
        {
            // When no chest is bound, the controller is not told and only the small glow turns on.
            if (m_ChestBase != null)
            {
                m_InventoryController.InventoryChestClicked(m_ChestBase, this);
                bigChestGlow.gameObject.SetActive(true);
            }
            glowImageGo.SetActive(true);

            Debug.Log("its hddddere");
        });
    }
    public void SetInventoryChest(List<ChestBase> chestList, InventoryController inventoryController)
    {
        m_InventoryController = inventoryController;
        m_ChestCount = chestList.Count;
        m_ChestList = chestList;
        chestNumber.text = "x" + chestList.Count.ToString();

        if (chestList.Count > 0)
        {
            chestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chestList[0].ChestType);
            m_ChestBase = chestList[0];
            disablePanel.SetActive(false);
        }
        else
        {
            disablePanel.SetActive(true);
        }
    }

    public void ResetGlow()
    {
        glowImageGo.SetActive(false);
        bigChestGlow.gameObject.SetActive(false);
    }

    public void RemoveChestFromList()
    {
        if (m_ChestList.Count > 0)
        {
            chestNumber.text = "x" + (m_ChestCount - 1).ToString();
            m_ChestList.RemoveAt(m_ChestList.Count - 1);
            // The next click gets the first remaining chest, or nothing once the list is empty.
            m_ChestBase = m_ChestList.Count > 0 ? m_ChestList[0] : null;
            GameController.Controller().DataManager.SaveChestInventory();
        }
    }
}
