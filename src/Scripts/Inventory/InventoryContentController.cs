/*
 * Detail panel for the chest picked in the inventory or won in the last match: it shows the
 * chest's name, header color, sprite and reward icons, and offers store, open and scrap. Store
 * plays a flying-chest animation, adds the chest to the inventory, saves it and raises
 * OnStoreEvent. Open plays a downward animation, places the chest in a slot through
 * ChestController and removes it from its inventory slot. Scrap hands the chest to ScrapPopUp, and
 * ScrapDone later clears the panel and removes the chest. Every action first disables the buttons,
 * and InitialSetUp returns the panel to its empty, grey, all-disabled state.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InventoryContentController : MonoBehaviour
{
    public Color32 greyColor;
    public Color32 bronzeColor;
    public Color32 silverColor;
    public Color32 goldColor;
    public Color32 platinumColor;
    public TextMeshProUGUI chestName;
    public Image headerImage;
    public Image chestImage;
    public Animator chestAnim;
    public Button storeButton;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI weightText;
    public TextMeshProUGUI scrapValue;
    public Button openButton;
    public Button scrapButton;
    public Sprite blankChest;
    public ScrapPopUp scrapPopUp;
    public ChestController chestController;
    public GameObject animatedChestGo;
    public GameObject downAnimatedChestGO;
    public Image animatedChestImage;
    public Image downanimatedChestImage;
    public Animator animatedChestAnim;
    public Animator downAnimatedChestAnim;
    public Image bigChestGlow;
    public UnityEvent OnStoreEvent;

    [Header("Particles")]
    public GameObject bronzeParticleGo;
    public GameObject silverParticleGo;
    public GameObject goldParticleGo;
    public GameObject platinumParticleGo;

    /// <summary>
    /// Panels at index 0, 1 and 2 show the HIGH, MEDIUM and LOW reward lists, so the list needs at
    /// least three entries.
    /// </summary>
    [Header("Percentage Scripts")]
    public List<PercentageItemPanel> percentageItemList;

    private ChestBase m_SelectedChest;
    private InventoryChestItem inventoryChestItem;

    /// <summary>
    /// Animator trigger ids are hashed once; Entry brings the chest into view and Exit sends it
    /// out.
    /// </summary>
    private int CHEST_ANIM = Animator.StringToHash("Entry");
    private int CHEST_EXIT = Animator.StringToHash("Exit");
    private int BRONZE_ANIM = Animator.StringToHash("BRONZE");
    private int SILVER_ANIM = Animator.StringToHash("SILVER");
    private int GOLD_ANIM = Animator.StringToHash("GOLD");
    private int PLATINUM_ANIM = Animator.StringToHash("PLATINUM");

    private void Awake()
    {
        // The panel starts empty until a chest is selected.
        InitialSetUp();
    }

    private void Start()
    {
        storeButton.onClick.AddListener(() =>
        {
            DisableAllButton();
            // Clearing the win flag stops InventoryController's ActivateRoutine from showing the
            // match-winning chest again the next time it opens.
            GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = false;
            StartCoroutine(ChestFlyRoutine());
            bigChestGlow.gameObject.SetActive(false);
        });

        openButton.onClick.AddListener(() =>
        {
            DisableAllButton();
            GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = false;


            // Reward icons are hidden as the chest leaves the panel.
            for (int i = 0; i < percentageItemList.Count; i++)
            {
                percentageItemList[i].ResetImage();
            }
            StartCoroutine(ChestFlyDownRoutine());
            // A chest shown after a match win has no inventory slot bound, so nothing is removed.
            if(inventoryChestItem != null)
            {
                inventoryChestItem.RemoveChestFromList();
            }
            Debug.LogError("Open button clicked");
            bigChestGlow.gameObject.SetActive(false);
        });

        scrapButton.onClick.AddListener(() =>
        {
            for (int i = 0; i < percentageItemList.Count; i++)
            {
                percentageItemList[i].ResetImage();
            }
            scrapPopUp.SetInfo(m_SelectedChest);
            bigChestGlow.gameObject.SetActive(false);
        });
    }

    private IEnumerator ExitRoutine()
    {
        chestAnim.SetTrigger(CHEST_EXIT);

        yield return Waitings.WAIT_POINT_FIVE;
        InitialSetUp();
        chestAnim.SetTrigger(CHEST_ANIM);

        yield return Waitings.WAIT_POINT_FIVE;
        chestController.SetChestToSlot(m_SelectedChest);
    }

    /// <summary>
    /// Plays the chest dropping into a slot. emptyChestSlot is read only after SetChestToSlot has
    /// run, and its text is used as the animator trigger for the drop, so every value it can take
    /// needs a trigger of the same name.
    /// </summary>
    private IEnumerator ChestFlyDownRoutine()
    {
        downAnimatedChestGO.SetActive(true);
        downanimatedChestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(m_SelectedChest.ChestType);

        yield return Waitings.WAIT_POINT_FIVE;
        InitialSetUp();
        chestAnim.SetTrigger(CHEST_ANIM);
        chestController.SetChestToSlot(m_SelectedChest);

        yield return Waitings.WAIT_POINT_TWO;
        downAnimatedChestAnim.SetTrigger(chestController.emptyChestSlot.ToString());
        Debug.Log("Empty Chest Slot value" + chestController.emptyChestSlot.ToString());

        yield return Waitings.WAIT_TWO;
        downAnimatedChestGO.SetActive(false);
    }

    /// <summary>
    /// Store flow: the flying chest uses its ChestType name as the animator trigger, then the
    /// tier's particles fire. Next the chest is added to the inventory, OnStoreEvent is raised and
    /// the inventory is saved, and the overlay is hidden at the end.
    /// </summary>
    private IEnumerator ChestFlyRoutine()
    {
        animatedChestGo.SetActive(true);
        animatedChestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(m_SelectedChest.ChestType);
        animatedChestAnim.SetTrigger(m_SelectedChest.ChestType.ToString());

        yield return Waitings.WAIT_ONE;
        ParticleExploison(m_SelectedChest.ChestType);
        yield return Waitings.WAIT_POINT_FIVE;
        GameController.Controller().DataManager.ChestInventory.AddChestToInventory(m_SelectedChest);
        OnStoreEvent.Invoke();
        InitialSetUp();
        GameController.Controller().DataManager.SaveChestInventory();

        yield return Waitings.WAIT_ONE;
        animatedChestGo.SetActive(false);
    }

    /// <summary>
    /// Types outside the four tiers show no particles.
    /// </summary>
    private void ParticleExploison(ChestType chestType)
    {
        switch (chestType)
        {
            case ChestType.BRONZE:
                bronzeParticleGo.SetActive(true);
                break;

            case ChestType.SILVER:
                silverParticleGo.SetActive(true);
                break;

            case ChestType.GOLD:
                goldParticleGo.SetActive(true);
                break;

            case ChestType.PLATINUM:
                platinumParticleGo.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Shows an inventory chest. Exit fires first, and ChestAppear sets Entry and the sprite after
    /// a wait, so the old chest leaves before the new one appears. Store stays disabled because
    /// this chest came from an inventory slot, which leaves only open and scrap.
    /// </summary>
    public void SetChestInfo(ChestBase chestBase, InventoryChestItem chestItem)
    {
        chestAnim.SetTrigger(CHEST_EXIT);

        Debug.LogError(chestItem.name);
        bigChestGlow.gameObject.SetActive(true);
        m_SelectedChest = chestBase;
        inventoryChestItem = chestItem;
        chestName.text = chestBase.Name;

        ChestHeaderColor(chestBase.ChestType);
        SetPercentageItem(chestBase.ChestRewardDictionary);
        EnableAllButton();
        storeButton.interactable = false;
        StartCoroutine(ChestAppear());
    }

    /// <summary>
    /// Each ChestRewardDictionary must contain the HIGH, MEDIUM and LOW keys, or the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    private void SetPercentageItem(Dictionary<PercentageType, List<ChestCurrency>> chestRewardDictionary)
    {
        percentageItemList[0].SetData(chestRewardDictionary[PercentageType.HIGH]);
        percentageItemList[1].SetData(chestRewardDictionary[PercentageType.MEDIUM]);
        percentageItemList[2].SetData(chestRewardDictionary[PercentageType.LOW]);

    }

    private IEnumerator ChestAppear()
    {
        yield return Waitings.WAIT_POINT_FIVE;
        chestAnim.SetTrigger(CHEST_ANIM);
        chestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(m_SelectedChest.ChestType);
    }

    /// <summary>
    /// Shows the match-winning chest: no slot is bound and all three buttons are enabled, so it can
    /// be stored as well as opened or scrapped.
    /// </summary>
    public void SetWinningStateChestInfo(ChestBase chestBase)
    {
        m_SelectedChest = chestBase;
        inventoryChestItem = null;
        chestName.text = chestBase.Name;
        chestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chestBase.ChestType);
        ChestHeaderColor(chestBase.ChestType);
        EnableAllButton();
        chestAnim.SetTrigger(CHEST_ANIM);
    }

    /// <summary>
    /// Types outside the four tiers keep the current header color.
    /// </summary>
    private void ChestHeaderColor(ChestType chestType)
    {
        switch (chestType)
        {
            case ChestType.BRONZE:
                headerImage.color = bronzeColor;
                break;

            case ChestType.GOLD:
                headerImage.color = goldColor;
                break;

            case ChestType.PLATINUM:
                headerImage.color = platinumColor;
                break;

            case ChestType.SILVER:
                headerImage.color = silverColor;
                break;
        }
    }

    /// <summary>
    /// Public so that InventoryController can clear the panel when the inventory closes.
    /// </summary>
    public void InitialSetUp()
    {
        chestImage.sprite = blankChest;
        headerImage.color = greyColor;
        chestName.text = "No Chest";
        weightText.text = "0";
        scrapValue.text = "0";
        DisableAllButton();
    }

    private void DisableAllButton()
    {
        storeButton.interactable = false;
        openButton.interactable = false;
        scrapButton.interactable = false;
    }

    private void EnableAllButton()
    {
        storeButton.interactable = true;
        openButton.interactable = true;
        scrapButton.interactable = true;
    }

    /// <summary>
    /// Runs when scrapping finishes. It clears the win flag and the panel, removes the chest from
    /// its slot when one is bound, and raises OnStoreEvent as the store flow does.
    /// </summary>
    public void ScrapDone()
    {
        GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = false;
        InitialSetUp();
        m_SelectedChest = null;
        if (inventoryChestItem != null)
        {
            inventoryChestItem.RemoveChestFromList();
        }
        OnStoreEvent.Invoke();
    }
}
