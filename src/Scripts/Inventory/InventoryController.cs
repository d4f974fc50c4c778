/*
 * Opens and closes the chest inventory screen and keeps its four slots matched to the saved
 * ChestInventory. ActivateInventory registers with the HUD back button and plays the entry
 * animation, then refreshes the slots and, if the last match was won, shows the winning chest in
 * the detail panel. A slot click clears every glow and passes the chest to
 * InventoryContentController. HudBackPressed unregisters from the HUD and plays the exit
 * animation, then resets the glows and the panel.
 */
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InventoryController : MonoBehaviour,IHUDBackUser
{
    public TextMeshProUGUI weightIndicatorText;
    public List<InventoryChestItem> inventoryChestItemList;
    public InventoryContentController inventoryContentController;
    public GameObject upperHolder;
    public GameObject lowerHolder;
    public Animator inventoryAnimator;
    public Image backgroundImage;
    public UnityEvent OnEntryDoneEvent;
    public UnityEvent OnBackFromInventory;

    private GameController gameController;
    private ChestInventory chestInventory;
    private int ANIM_ENTRY = Animator.StringToHash("Entry");
    private int ANIM_EXIT = Animator.StringToHash("Exit");

    private void Awake()
    {
        gameController = GameController.Controller();
        chestInventory = gameController.DataManager.ChestInventory;
    }

    private void Start()
    {
        UpdateInventory();
    }

   

    public void InventoryChestClicked(ChestBase selectedChest, InventoryChestItem chestItem)
    {
        // Every glow is cleared first; the clicked slot relights its own glow after this returns.
        for (int i = 0; i < inventoryChestItemList.Count; i++)
        {
            inventoryChestItemList[i].ResetGlow();
        }

        inventoryContentController.SetChestInfo(selectedChest, chestItem);
    }

    public void ActivateInventory()
    {
        // Registers this screen for the HUD back button; HudBackPressed removes it again.
        HUD.Controller().PushBackSubscriber(this);
        HUD.Controller().ActivateBackButton();
        StartCoroutine(ActivateRoutine());
    }

    private IEnumerator ActivateRoutine()
    {
        upperHolder.SetActive(true);
        lowerHolder.SetActive(true);
        backgroundImage.enabled = true;
        inventoryAnimator.SetTrigger(ANIM_ENTRY);

        yield return Waitings.WAIT_POINT_SEVEN;
        OnEntryDoneEvent.Invoke();
        // Slots refresh after the entry animation, so they pick up chests that changed while the
        // screen was closed.
        UpdateInventory();

        // The detail panel's store, open and scrap actions clear this flag, so the winning chest
        // is offered only until one of them runs.
        if (GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame)
        {
            yield return Waitings.WAIT_POINT_FIVE;
            inventoryContentController.SetWinningStateChestInfo(GameController.Controller().DataManager.ChestFactory.GetMatchWinningChest());
        }
    }

    public void HudBackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        StartCoroutine(DeactivateRoutine());
    }

    public void ActivateLowerHolder()
    {
        lowerHolder.SetActive(true);
    }

    public void DeactivateLowerHolder()
    {
        lowerHolder.SetActive(false);
    }

    private IEnumerator DeactivateRoutine()
    {
        // Waits one frame before the exit trigger and the back-button teardown.
        yield return Waitings.END_OF_FRAME;
        inventoryAnimator.SetTrigger(ANIM_EXIT);
        OnBackFromInventory.Invoke();
        Debug.LogError("Back from invent");
        Debug.LogError(HUD.Controller().GetHomeSceneButtonState());
        HUD.Controller().DeActivateBackButton();

        yield return Waitings.WAIT_POINT_SEVEN;
        backgroundImage.enabled = false;
        // The background, panel and upper holder are reset only after the exit wait, so the
        // content stays visible while the animation plays; lowerHolder is not touched here.
        ResetInventory();
        upperHolder.SetActive(false);
    }

    private void ResetInventory()
    {
        for (int i = 0; i < inventoryChestItemList.Count; i++)
        {
            inventoryChestItemList[i].ResetGlow();
        }
        inventoryContentController.InitialSetUp();
    }

    /// <summary>
    /// Slot order is fixed: index 0 to 3 get the bronze, silver, gold and platinum lists, so
    /// inventoryChestItemList needs four entries.
    /// </summary>
    public void UpdateInventory()
    {
        weightIndicatorText.text = GameController.Controller().DataManager.ChestInventory.GetWeightDetails();
        inventoryChestItemList[0].SetInventoryChest(GameController.Controller().DataManager.ChestInventory.GetBronzeChestList(), this);
        inventoryChestItemList[1].SetInventoryChest(GameController.Controller().DataManager.ChestInventory.GetSilverChestList(), this);
        inventoryChestItemList[2].SetInventoryChest(GameController.Controller().DataManager.ChestInventory.GetGoldChestList(), this);
        inventoryChestItemList[3].SetInventoryChest(GameController.Controller().DataManager.ChestInventory.GetPlatinumChestList(), this);
    }
}
