/*
 * Runs a shop screen where the player browses cosmetic items by category, previews them on an
 * avatar model, buys them with coins or a premium currency, and equips them. Awake reads the saved
 * avatar index and picks the matching model and gender (indices 6 and up are female). It then
 * builds the item lists and wires every button, and Start shows the first page of armour and
 * dresses the model in the saved outfit. Category buttons, arrow buttons and horizontal swipes
 * change the category or the six-item page, and SetButtonsForProduct fills six BuyItem slots from
 * the chosen list. BuyOrEquip then shows either a price panel or the equip state. Buying deducts
 * currency and equips; equipping copies the model's current setup into player data and saves it
 * locally and to the server.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber
{
    /// <summary>
    /// Equip button labels: EQUIP when the selected owned item differs from the saved slot for the
    /// current category, EQUIPPED when it matches or has just been equipped.
    /// </summary>
    private const string EQUIP = "EQUIP";
    private const string EQUIPPED = "EQUIPPED";
    /// <summary>
    /// Item catalogues per category, filled once by InitAllLists. M and F variants are chosen by
    /// isMale. The order of each list decides which page and slot an item appears on.
    /// </summary>
    private List<SlotItemName> headListM;
    private List<SlotItemName> headListF;
    private List<SlotItemName> shirtList;
    private List<SlotItemName> pantList;
    private List<SlotItemName> skirtList;
    private List<SlotItemName> skirtTopList;
    private List<SlotItemName> shoeListF;
    private List<SlotItemName> shoeListM;
    private List<SlotItemName> armourListM;
    private List<SlotItemName> armourListF;
    private List<SlotItemName> batList;

    //common
    public ItemList itemList;

    //Buttons
    public Transform ButtonHolder;
    public Button leftButton;
    public Button rightButton;
    public Button headCategory;
    public Button shirtCategory;
    public Button pantCategory;
    public Button skirtCategory;
    public Button skirtTopCategory;
    public Button shoeCategory;
    public Button armourCategory;
    public Button batCategory;
    public Transform playerFbxHolder;
    public Button resetAllButton;
    public Button buyButton;
    public Button equipButton;

    //Animation
    public Animator cameraAnimation;
    /// <summary>
    /// Its first child's text is fetched in Start into equipAnimText and shows the result of an
    /// equip or purchase attempt.
    /// </summary>
    public Animator equipAnim;
    private TextMeshProUGUI equipAnimText;
    public Button changeIdleAnimation;

    //buy Panel
    GameObject buyPanel;
    /// <summary>
    /// Parts of the buy panel, found in Awake by child position under buyButton's parent: child 1
    /// is the coin icon, child 2 the premium icon, child 3 the price text. Reordering those
    /// children breaks the lookup.
    /// </summary>
    TextMeshProUGUI buyPanelItemPrice;
    Image coinImage;
    Image rpImage;

    /// <summary>
    /// One PlayerCustomizedSlots per child of playerFbxHolder, indexed by avatar index; only the
    /// entry at playerIndex is left active and used as currentCustomPlayer.
    /// </summary>
    private PlayerCustomizedSlots[] customPlayer;
    private PlayerCustomizedSlots currentCustomPlayer;
    private Animator currentPlayerAnimator;
    private Animator buttonHolderAnimator;
    private PlayerEquipedSetup playerEquipedSetUp;

    /// <summary>
    /// The six slots of the visible page, taken from the first six children of ButtonHolder in
    /// InitButtons.
    /// </summary>
    private BuyItem[] itemButton = new BuyItem[6];

    /// <summary>
    /// buttonCount0 to buttonCount5 are the list indices shown in slots 0 to 5. They stay
    /// consecutive and move by 6 per page, for example indices 6 to 11 on the second page.
    /// </summary>
    private int buttonCount0 = 0;

    private int buttonCount1 = 1;
    private int buttonCount2 = 2;
    private int buttonCount3 = 3;
    private int buttonCount4 = 4;
    private int buttonCount5 = 5;
    /// <summary>
    /// Length of the list for the current category. SetButtonsForProduct uses it as the bound for
    /// showing slots, so it must be set before that call whenever the category changes.
    /// </summary>
    private int selectedItemListCount;
    /// <summary>
    /// Current browse category. It starts as Armour and decides which list NavigatingList redraws
    /// and which saved slot CheckCurrentEquipedSlot compares against.
    /// </summary>
    private ItemCategory category;
    //Indices from 6 upwards are female avatars
    private int playerIndex;
    private bool isMale = true;
    private TextMeshProUGUI equipButtonText;

    /// <summary>
    /// Pointer positions at press and release, compared in Update to detect a horizontal swipe.
    /// </summary>
    private Vector3 startPosition = Vector3.zero;
    private Vector3 endtPosition = Vector3.zero;

    GameController gameController;
    IAudioController audioController;
    /// <summary>
    /// The item, prices and premium balance captured by SetUpBuyPanel when the buy panel is shown.
    /// BuyButtonPressed and BuyAndEquipCompletion read these, so a purchase always applies to the
    /// item last shown in the panel.
    /// </summary>
    SlotItemName selectedItemToBuy = SlotItemName.pant00;

    int selectedItemCoinValue = 0;
    int selectedItemPremiumValue = 0;
    int selectedPeimeumInventory = 0;
    /// <summary>
    /// Set per category in SetUpBuyPanel.
    /// </summary>
    private FragmentType fragmentType = FragmentType.HAIR;

    private void Awake()
    {
        // isMale must be settled here, before InitButtons, because it decides which category
        // buttons are hidden and which head list the head button is bound to.
        gameController = GameController.Controller();
        audioController = AudioController.GetAudioController();
        playerIndex = gameController.DataManager.GamePlayer.AvatarIndex;
        if (playerIndex < 6)
        {
            isMale = true;
        }
        else
        {
            isMale = false;
        }

        // The lists must exist before SetArmourCount reads them. Armour is the first category, so
        // the count matches the armour page that Start draws.
        InitAllLists();
        selectedItemListCount = SetArmourCount();

        buttonHolderAnimator = ButtonHolder.GetComponent<Animator>();

        leftButton.onClick.AddListener(() =>
        {
            ItemButtonLeft();
        }
        );

        rightButton.onClick.AddListener(() =>
        {
            ItemButtonRight();
        }
        );

        // Every child of playerFbxHolder is expected to carry PlayerCustomizedSlots. All are
        // switched off, then only the one at playerIndex is switched back on, so playerIndex must
        // be below the child count.
        customPlayer = new PlayerCustomizedSlots[playerFbxHolder.childCount];

        for (int i = 0; i < playerFbxHolder.childCount; i++)
        {
            customPlayer[i] = playerFbxHolder.GetChild(i).GetComponent<PlayerCustomizedSlots>();
            customPlayer[i].gameObject.SetActive(false);
        }

        buyPanel = buyButton.transform.parent.gameObject;
        buyPanelItemPrice = buyPanel.transform.GetChild(3).GetComponent<TextMeshProUGUI>();
        coinImage = buyPanel.transform.GetChild(1).GetComponent<Image>();
        rpImage = buyPanel.transform.GetChild(2).GetComponent<Image>();

        customPlayer[playerIndex].gameObject.SetActive(true);
        currentCustomPlayer = customPlayer[playerIndex];
        currentPlayerAnimator = currentCustomPlayer.GetComponent<Animator>();

        category = ItemCategory.Armour;
        // Reset All drops any previewed items and the bat, then reapplies the saved setup, which
        // returns the model to what is actually equipped.
        resetAllButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            currentCustomPlayer.ResetAllCustomization();
            currentCustomPlayer.NoBatInHand();
            SetCustomizedPlayer();
        }
        );

        // Cached before InitButtons wires the listeners that later set this text.
        equipButtonText = equipButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>();

        InitButtons();
    }

    /// <summary>
    /// Runs after Awake, so the lists, slots and model are ready. The bought flags are refreshed
    /// first so that later BuyOrEquip calls see current ownership.
    /// </summary>
    private void Start()
    {
        itemList.InitBoughtItemValue();

        if (isMale)
        {
            // Paging counters still hold their initial values 0 to 5, so this draws the first
            // armour page; disabling armourCategory marks it as the selected category.
            SetButtonsForProduct(armourListM);
        }
        else
        {
            SetButtonsForProduct(armourListF);
        }
        armourCategory.interactable = false;

        CurrentPlayerIdleAnimations();
        // Created before BackButton can be reached, because BackButton writes hasArmour on it.
        playerEquipedSetUp = new PlayerEquipedSetup();
        SetCustomizedPlayer();

        // Registration makes HudBackPressed and BackPressed reachable from the HUD and the
        // back-button controller.
        HUD.Controller().PushBackSubscriber(this);
        BackButtonController.backController.AddSubscriber(this);

        currentCustomPlayer.NoBatInHand();

        // Fetched only here, so EquipButtonPressed and the purchase path depend on Start having
        // run.
        equipAnimText = equipAnim.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// A release more than 20 pixels left or right of the press position turns the page; smaller or
    /// purely vertical drags do nothing. For example, a press at x 300 and release at x 250 gives a
    /// distance of 50 with start greater than end, so it pages forward like the right arrow. Any
    /// press and release on screen is checked, including ones on buttons.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            endtPosition = Input.mousePosition;
            // The paging methods check their arrow's interactable flag, so swipes stop at the same
            // limits as the arrows.
            if (Mathf.Abs(startPosition.x - endtPosition.x) > 20)
            {
                if (startPosition.x > endtPosition.x)
                {
                    ItemButtonRight();
                }
                else
                {
                    ItemButtonLeft();
                }
            }
        }
    }

    /// <summary>
    /// Each category listener follows the same order. It re-enables all category buttons, then
    /// disables the chosen one to mark it selected. It sets the category and resets paging to the
    /// first page. It stores the list count before SetButtonsForProduct, because that method bounds
    /// the slots by the count. Finally it plays an idle pose and hides the bat.
    /// </summary>
    private void InitButtons()
    {
        for (int i = 0; i < 6; i++)
        {
            itemButton[i] = ButtonHolder.GetChild(i).GetComponent<BuyItem>();
        }

        shirtCategory.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            cameraAnimation.SetTrigger("player");
            EnableAllCategoryButton();
            shirtCategory.interactable = false;
            // ResetButtonCount must come before SetButtonsForProduct or the first page would be
            // drawn with the previous category's indices.
            category = ItemCategory.Shirt; ResetButtonCount();
            selectedItemListCount = shirtList.Count;
            SetButtonsForProduct(shirtList);
            CurrentPlayerIdleAnimations();
            currentCustomPlayer.NoBatInHand();
        }
        );

        pantCategory.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            cameraAnimation.SetTrigger("player");
            EnableAllCategoryButton();
            pantCategory.interactable = false;
            category = ItemCategory.Pant; ResetButtonCount();
            selectedItemListCount = pantList.Count;
            SetButtonsForProduct(pantList);
            CurrentPlayerIdleAnimations();
            currentCustomPlayer.NoBatInHand();
        }
        );

        skirtCategory.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            cameraAnimation.SetTrigger("player");
            EnableAllCategoryButton();
            skirtCategory.interactable = false;
            category = ItemCategory.Skirt; ResetButtonCount();
            selectedItemListCount = skirtList.Count;
            SetButtonsForProduct(skirtList);
            CurrentPlayerIdleAnimations();
            currentCustomPlayer.NoBatInHand();
        }
        );

        skirtTopCategory.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            cameraAnimation.SetTrigger("player");
            EnableAllCategoryButton();
            skirtTopCategory.interactable = false;
            category = ItemCategory.SkirtTop; ResetButtonCount();
            selectedItemListCount = skirtTopList.Count;
            SetButtonsForProduct(skirtTopList);
            CurrentPlayerIdleAnimations();
            currentCustomPlayer.NoBatInHand();
        }
        );

        shoeCategory.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            cameraAnimation.SetTrigger("player");
            EnableAllCategoryButton();
            shoeCategory.interactable = false;
            category = ItemCategory.Shoe; ResetButtonCount();
            if (!isMale)
            {
                selectedItemListCount = shoeListF.Count;
                SetButtonsForProduct(shoeListF);
            }
            else
            {
                selectedItemListCount = shoeListM.Count;
                SetButtonsForProduct(shoeListM);
            }
            CurrentPlayerIdleAnimations();
            currentCustomPlayer.NoBatInHand();
        }
        );

        armourCategory.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            // Opening the armour category also records an analytics event.
            AnalyticsManager.Controller().PremiumOutfit();
            cameraAnimation.SetTrigger("player");
            EnableAllCategoryButton();
            armourCategory.interactable = false;
            category = ItemCategory.Armour; ResetButtonCount();
            selectedItemListCount = SetArmourCount();
            SetArmourButtonForProducts();
            CurrentPlayerIdleAnimations();
            currentCustomPlayer.NoBatInHand();
        }
        );

        batCategory.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            cameraAnimation.SetTrigger("player");
            EnableAllCategoryButton();
            batCategory.interactable = false;
            category = ItemCategory.Bat; ResetButtonCount();
            selectedItemListCount = batList.Count;
            SetButtonsForProduct(batList);
            // The bat category plays the bat animation and shows the bat instead of an idle pose.
            PlayBatInHandAnimation();
            currentCustomPlayer.ShowBatInHand();
        }
        );

        // Male avatars lose the skirt and skirt-top buttons and female avatars lose shirt and
        // pant. The head button is bound to the matching head list here, once, and its listener
        // skips the idle pose and bat handling used by the other categories.
        if (isMale)
        {
            skirtCategory.gameObject.SetActive(false);
            skirtTopCategory.gameObject.SetActive(false);
            headCategory.onClick.AddListener(() =>
            {
                audioController.PlayCommonSound(CommonSounds.ButtonTap);
                cameraAnimation.SetTrigger("player");
                EnableAllCategoryButton();
                headCategory.interactable = false;
                category = ItemCategory.Head; ResetButtonCount();
                selectedItemListCount = headListM.Count;
                SetButtonsForProduct(headListM);
            }
        );
        }
        else
        {
            shirtCategory.gameObject.SetActive(false);
            pantCategory.gameObject.SetActive(false);
            headCategory.onClick.AddListener(() =>
            {
                audioController.PlayCommonSound(CommonSounds.ButtonTap);
                cameraAnimation.SetTrigger("player");
                EnableAllCategoryButton();
                headCategory.interactable = false;
                category = ItemCategory.Head; ResetButtonCount();
                selectedItemListCount = headListF.Count;
                SetButtonsForProduct(headListF);
            });
        }

        changeIdleAnimation.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            CurrentPlayerIdleAnimations();
        });

        // The purchase itself runs synchronously at the start of BuyButtonRoutine; the coroutine
        // only adds a wait afterwards.
        buyButton.onClick.AddListener(() =>
        {
            StartCoroutine(BuyButtonRoutine());
        });

        equipButton.onClick.AddListener(() =>
        {
            StartCoroutine(EquipButtonPressed());
        });
    }

    /// <summary>
    /// Moves the counters back first, then redraws the page. SetButtonsForProduct inside
    /// NavigatingList then sets rightButton.interactable again from the new page contents.
    /// </summary>
    void ItemButtonLeft()
    {
        if (leftButton.interactable)
        {
            audioController.PlayCommonSound(CommonSounds.Scroll);
            buttonHolderAnimator.SetTrigger("enable");
            ButtonCountMinus();
            NavigatingList();
        }
    }

    /// <summary>
    /// Moves the counters forward, then redraws. The right arrow's final state comes from
    /// SetButtonsForProduct, which runs after ButtonCountPlus.
    /// </summary>
    void ItemButtonRight()
    {
        if (rightButton.interactable)
        {
            audioController.PlayCommonSound(CommonSounds.Scroll);
            buttonHolderAnimator.SetTrigger("enable");
            ButtonCountPlus();
            NavigatingList();
        }
    }

    /// <summary>
    /// The toast and text appear at once; only after Waitings.WAIT_ONE is the button disabled and
    /// the outfit saved. The button stays interactable during that wait.
    /// </summary>
    private IEnumerator EquipButtonPressed()
    {
        audioController.PlayCommonSound(CommonSounds.Scroll);
        ToastMessageScript.Controller().showToastOnUiThread("Successfully Equipped !");
        equipAnimText.text = "Successfully Equipped !";
        yield return Waitings.WAIT_ONE;
        equipButton.interactable = false;
        equipButtonText.text = EQUIPPED;
        EquipAndSaveSetup();
    }

    /// <summary>
    /// Armour is the only category besides shoes and head whose list depends on gender; this
    /// returns the length of the list SetArmourButtonForProducts will draw.
    /// </summary>
    int SetArmourCount()
    {
        int count = 0;
        if (isMale)
        {
            count = armourListM.Count;
        }
        else
        {
            count = armourListF.Count;
        }
        return count;
    }

    void SetArmourButtonForProducts()
    {
        if (isMale)
        {
            SetButtonsForProduct(armourListM);
        }
        else
        {
            SetButtonsForProduct(armourListF);
        }
    }

    public void DeselectAllShowCaseButton()
    {
        for (int i = 0; i < 6; i++)
        {
            itemButton[i].DeselectButton();
        }
    }

    /// <summary>
    /// Random.Range with integer arguments excludes the maximum, so male avatars get a pose value
    /// from 0 to 3 and female avatars from 8 to 10. The value is written to the animator's float
    /// parameter before the trigger fires.
    /// </summary>
    private void CurrentPlayerIdleAnimations()
    {
        int rando = 0;
        if (isMale)
        {
            rando = Random.Range(0, 4);
            currentPlayerAnimator.SetFloat("selectionIdleFloat", rando);
            currentPlayerAnimator.SetTrigger("selectionIdle");
        }
        else
        {
            rando = Random.Range(8, 11);
            currentPlayerAnimator.SetFloat("selectionIdleFloat", rando);
            currentPlayerAnimator.SetTrigger("selectionIdle");
        }
    }

    void PlayBatInHandAnimation()
    {
        currentPlayerAnimator.SetTrigger("bat");
    }

    /// <summary>
    /// Read-only access to the current category, model, gender and avatar index for other
    /// components.
    /// </summary>
    public ItemCategory Category
    {
        get { return category; }
    }

    public PlayerCustomizedSlots CurrentCustomPlayer
    {
        get { return currentCustomPlayer; }
    }

    public bool IsMale
    {
        get { return isMale; }
    }

    public int PlayerIndex
    {
        get { return playerIndex; }
    }

    void SetSelectedPlayer()
    {
    }

    /// <summary>
    /// Also re-enables buttons hidden for the current gender; they stay hidden because only
    /// interactable changes.
    /// </summary>
    private void EnableAllCategoryButton()
    {
        headCategory.interactable = true;
        shirtCategory.interactable = true;
        pantCategory.interactable = true;
        skirtCategory.interactable = true;
        skirtTopCategory.interactable = true;
        shoeCategory.interactable = true;
        armourCategory.interactable = true;
        batCategory.interactable = true;
    }

    /// <summary>
    /// Redraws the current page of the current category without touching the paging counters or the
    /// count. It is used after paging and after equipping or buying so the slots show fresh state.
    /// </summary>
    void NavigatingList()
    {
        if (category == ItemCategory.Head)
        {
            if (isMale)
            {
                SetButtonsForProduct(headListM);
            }
            else
            {
                SetButtonsForProduct(headListF);
            }
        }
        else if (category == ItemCategory.Shirt)
        {
            SetButtonsForProduct(shirtList);
        }
        else if (category == ItemCategory.Pant)
        {
            SetButtonsForProduct(pantList);
        }
        else if (category == ItemCategory.Skirt)
        {
            SetButtonsForProduct(skirtList);
        }
        else if (category == ItemCategory.SkirtTop)
        {
            SetButtonsForProduct(skirtTopList);
        }
        else if (category == ItemCategory.Shoe)
        {
            if (!isMale)
            {
                SetButtonsForProduct(shoeListF);
            }
            else
            {
                SetButtonsForProduct(shoeListM);
            }
        }
        else if (category == ItemCategory.Armour)
        {
            SetArmourButtonForProducts();
        }
        else if (category == ItemCategory.Bat)
        {
            SetButtonsForProduct(batList);
        }
    }

    /// <summary>
    /// Each slot i shows data at index buttonCount i if that index is below selectedItemListCount,
    /// and hides itself otherwise. data must hold at least selectedItemListCount entries. Each step
    /// overwrites rightButton.interactable, so its final value follows slot 5 alone. Example with
    /// 15 male hair items on the third page (indices 12 to 17): slots 0 to 2 show items 12, 13 and
    /// 14. Slots 3 to 5 are hidden and the right arrow ends up disabled.
    /// </summary>
    public void SetButtonsForProduct(List<SlotItemName> data)
    {
        if (buttonCount0 < selectedItemListCount)
        {
            itemButton[0].gameObject.SetActive(true);
            itemButton[0].setItemDescription(data[buttonCount0], buttonCount0);
            rightButton.interactable = true;
        }
        else
        {
            itemButton[0].gameObject.SetActive(false);
            rightButton.interactable = false;
        }

        if (buttonCount1 < selectedItemListCount)
        {
            itemButton[1].gameObject.SetActive(true);
            itemButton[1].setItemDescription(data[buttonCount1], buttonCount1);
            rightButton.interactable = true;
        }
        else
        {
            itemButton[1].gameObject.SetActive(false);
            rightButton.interactable = false;
        }

        if (buttonCount2 < selectedItemListCount)
        {
            itemButton[2].gameObject.SetActive(true);
            itemButton[2].setItemDescription(data[buttonCount2], buttonCount2);
            rightButton.interactable = true;
        }
        else
        {
            itemButton[2].gameObject.SetActive(false);
            rightButton.interactable = false;
        }

        if (buttonCount3 < selectedItemListCount)
        {
            itemButton[3].gameObject.SetActive(true);
            itemButton[3].setItemDescription(data[buttonCount3], buttonCount3);
            rightButton.interactable = true;
        }
        else
        {
            itemButton[3].gameObject.SetActive(false);
            rightButton.interactable = false;
        }

        if (buttonCount4 < selectedItemListCount)
        {
            itemButton[4].gameObject.SetActive(true);
            itemButton[4].setItemDescription(data[buttonCount4], buttonCount4);
            rightButton.interactable = true;
        }
        else
        {
            itemButton[4].gameObject.SetActive(false);
            rightButton.interactable = false;
        }

        if (buttonCount5 < selectedItemListCount)
        {
            itemButton[5].gameObject.SetActive(true);
            itemButton[5].setItemDescription(data[buttonCount5], buttonCount5);
            rightButton.interactable = true;
        }
        else
        {
            itemButton[5].gameObject.SetActive(false);
            rightButton.interactable = false;
        }
    }

    /// <summary>
    /// Advances one page and enables the left arrow. Because the indices are consecutive, the test
    /// is true exactly when buttonCount5 exceeds the count. For example, with a count of 15, the
    /// first press gives 6 to 11 and keeps right enabled. The second gives 12 to 17, where 16 and
    /// 17 exceed 15, so right is disabled.
    /// </summary>
    void ButtonCountPlus()
    {
        buttonCount0 += 6;
        buttonCount1 += 6;
        buttonCount2 += 6;
        buttonCount3 += 6;
        buttonCount4 += 6;
        buttonCount5 += 6;
        leftButton.interactable = true;
        if (buttonCount0 > selectedItemListCount ||
            buttonCount1 > selectedItemListCount ||
            buttonCount2 > selectedItemListCount ||
            buttonCount3 > selectedItemListCount ||
            buttonCount4 > selectedItemListCount ||
            buttonCount5 > selectedItemListCount)
        {
            rightButton.interactable = false;
        }
        else
        {
            rightButton.interactable = true;
        }
    }

    /// <summary>
    /// Goes back one page and enables the right arrow. The left arrow is disabled once buttonCount0
    /// reaches 0, for example going from 6 to 11 back to 0 to 5.
    /// </summary>
    void ButtonCountMinus()
    {
        buttonCount0 -= 6;
        buttonCount1 -= 6;
        buttonCount2 -= 6;
        buttonCount3 -= 6;
        buttonCount4 -= 6;
        buttonCount5 -= 6;
        rightButton.interactable = true;

        if (buttonCount0 <= 0 ||
            buttonCount1 < 0 ||
            buttonCount2 < 0 ||
            buttonCount3 < 0 ||
            buttonCount4 < 0 ||
            buttonCount5 < 0)
        {
            leftButton.interactable = false;
        }
        else
        {
            leftButton.interactable = true;
        }
    }

    /// <summary>
    /// Returns to the first page with the left arrow disabled; the right arrow is set by the
    /// SetButtonsForProduct call that follows.
    /// </summary>
    void ResetButtonCount()
    {
        leftButton.interactable = false;
        buttonCount0 = 0;
        buttonCount1 = 1;
        buttonCount2 = 2;
        buttonCount3 = 3;
        buttonCount4 = 4;
        buttonCount5 = 5;
    }

    /// <summary>
    /// Builds every catalogue in display order. Counts are 15 male and 8 female heads, 25 each of
    /// shirts, pants, skirts and tops, 26 female and 20 male shoes, 3 male and 2 female armour
    /// sets, and 12 bats. The female shoe list places six female-only shoes between the sandals and
    /// the shared shoes, so the same shoe can sit at different indices for each gender.
    /// </summary>
    void InitAllLists()
    {
        headListM = new List<SlotItemName>();
        headListM.Add(SlotItemName.hairBoy1);
        headListM.Add(SlotItemName.hairBoy2);
        headListM.Add(SlotItemName.hairBoy3);
        headListM.Add(SlotItemName.hairBoy4);
        headListM.Add(SlotItemName.hairBoy5);
        headListM.Add(SlotItemName.hairBoy6);
        headListM.Add(SlotItemName.hairBoy7);
        headListM.Add(SlotItemName.hairBoy8);
        headListM.Add(SlotItemName.hairBoy9);
        headListM.Add(SlotItemName.hairBoy10);
        headListM.Add(SlotItemName.hairBoy11);
        headListM.Add(SlotItemName.hairBoy12);
        headListM.Add(SlotItemName.hairBoy13);
        headListM.Add(SlotItemName.hairBoy14);
        headListM.Add(SlotItemName.hairBoy15);

        headListF = new List<SlotItemName>();
        headListF.Add(SlotItemName.hairGirl1);
        headListF.Add(SlotItemName.hairGirl2);
        headListF.Add(SlotItemName.hairGirl3);
        headListF.Add(SlotItemName.hairGirl4);
        headListF.Add(SlotItemName.hairGirl5);
        headListF.Add(SlotItemName.hairGirl6);
        headListF.Add(SlotItemName.hairGirl7);
        headListF.Add(SlotItemName.hairGirl8);

        shirtList = new List<SlotItemName>();
        shirtList.Add(SlotItemName.shirt00);
        shirtList.Add(SlotItemName.shirt01);
        shirtList.Add(SlotItemName.shirt02);
        shirtList.Add(SlotItemName.shirt03);
        shirtList.Add(SlotItemName.shirt04);

        shirtList.Add(SlotItemName.shirt10);
        shirtList.Add(SlotItemName.shirt11);
        shirtList.Add(SlotItemName.shirt12);
        shirtList.Add(SlotItemName.shirt13);
        shirtList.Add(SlotItemName.shirt14);

        shirtList.Add(SlotItemName.shirt20);
        shirtList.Add(SlotItemName.shirt21);
        shirtList.Add(SlotItemName.shirt22);
        shirtList.Add(SlotItemName.shirt23);
        shirtList.Add(SlotItemName.shirt24);

        shirtList.Add(SlotItemName.shirt30);
        shirtList.Add(SlotItemName.shirt31);
        shirtList.Add(SlotItemName.shirt32);
        shirtList.Add(SlotItemName.shirt33);
        shirtList.Add(SlotItemName.shirt34);

        shirtList.Add(SlotItemName.shirt40);
        shirtList.Add(SlotItemName.shirt41);
        shirtList.Add(SlotItemName.shirt42);
        shirtList.Add(SlotItemName.shirt43);
        shirtList.Add(SlotItemName.shirt44);

        pantList = new List<SlotItemName>();
        pantList.Add(SlotItemName.pant00);
        pantList.Add(SlotItemName.pant01);
        pantList.Add(SlotItemName.pant02);
        pantList.Add(SlotItemName.pant03);
        pantList.Add(SlotItemName.pant04);
        pantList.Add(SlotItemName.pant10);
        pantList.Add(SlotItemName.pant11);
        pantList.Add(SlotItemName.pant12);
        pantList.Add(SlotItemName.pant13);
        pantList.Add(SlotItemName.pant14);
        pantList.Add(SlotItemName.pant20);
        pantList.Add(SlotItemName.pant21);
        pantList.Add(SlotItemName.pant22);
        pantList.Add(SlotItemName.pant23);
        pantList.Add(SlotItemName.pant24);
        pantList.Add(SlotItemName.pant30);
        pantList.Add(SlotItemName.pant31);
        pantList.Add(SlotItemName.pant32);
        pantList.Add(SlotItemName.pant33);
        pantList.Add(SlotItemName.pant34);
        pantList.Add(SlotItemName.pant40);
        pantList.Add(SlotItemName.pant41);
        pantList.Add(SlotItemName.pant42);
        pantList.Add(SlotItemName.pant43);
        pantList.Add(SlotItemName.pant44);

        shoeListF = new List<SlotItemName>();
        shoeListF.Add(SlotItemName.sandle00);
        shoeListF.Add(SlotItemName.sandle10);
        shoeListF.Add(SlotItemName.sandle20);
        shoeListF.Add(SlotItemName.sandle30);
        shoeListF.Add(SlotItemName.sandle40);
        shoeListF.Add(SlotItemName.sandle04);
        shoeListF.Add(SlotItemName.sandle14);
        shoeListF.Add(SlotItemName.sandle24);
        shoeListF.Add(SlotItemName.sandle34);
        shoeListF.Add(SlotItemName.sandle44);
        shoeListF.Add(SlotItemName.shoe_Female_a_left);
        shoeListF.Add(SlotItemName.shoe_Female_b_left);
        shoeListF.Add(SlotItemName.shoe_Female_c_left);
        shoeListF.Add(SlotItemName.shoe_Female_d_left);
        shoeListF.Add(SlotItemName.shoe_Female_e_left);
        shoeListF.Add(SlotItemName.shoe_Female_f_left);
        shoeListF.Add(SlotItemName.shoe_Common_g_left);
        shoeListF.Add(SlotItemName.shoe_Common_h_left);
        shoeListF.Add(SlotItemName.shoe_Common_i_left);
        shoeListF.Add(SlotItemName.shoe_Common_j_left);
        shoeListF.Add(SlotItemName.shoe_Common_k_left);
        shoeListF.Add(SlotItemName.shoe_Common_l_left);
        shoeListF.Add(SlotItemName.shoe_Common_m_left);
        shoeListF.Add(SlotItemName.shoe_Common_n_left);
        shoeListF.Add(SlotItemName.shoe_Common_o_left);
        shoeListF.Add(SlotItemName.shoe_Common_p_left);

        shoeListM = new List<SlotItemName>();
        shoeListM.Add(SlotItemName.sandle00);
        shoeListM.Add(SlotItemName.sandle10);
        shoeListM.Add(SlotItemName.sandle20);
        shoeListM.Add(SlotItemName.sandle30);
        shoeListM.Add(SlotItemName.sandle40);
        shoeListM.Add(SlotItemName.sandle04);
        shoeListM.Add(SlotItemName.sandle14);
        shoeListM.Add(SlotItemName.sandle24);
        shoeListM.Add(SlotItemName.sandle34);
        shoeListM.Add(SlotItemName.sandle44);
        shoeListM.Add(SlotItemName.shoe_Common_g_left);
        shoeListM.Add(SlotItemName.shoe_Common_h_left);
        shoeListM.Add(SlotItemName.shoe_Common_i_left);
        shoeListM.Add(SlotItemName.shoe_Common_j_left);
        shoeListM.Add(SlotItemName.shoe_Common_k_left);
        shoeListM.Add(SlotItemName.shoe_Common_l_left);
        shoeListM.Add(SlotItemName.shoe_Common_m_left);
        shoeListM.Add(SlotItemName.shoe_Common_n_left);
        shoeListM.Add(SlotItemName.shoe_Common_o_left);
        shoeListM.Add(SlotItemName.shoe_Common_p_left);

        skirtList = new List<SlotItemName>();
        skirtList.Add(SlotItemName.skirt00);
        skirtList.Add(SlotItemName.skirt01);
        skirtList.Add(SlotItemName.skirt02);
        skirtList.Add(SlotItemName.skirt03);
        skirtList.Add(SlotItemName.skirt04);

        skirtList.Add(SlotItemName.skirt10);
        skirtList.Add(SlotItemName.skirt11);
        skirtList.Add(SlotItemName.skirt12);
        skirtList.Add(SlotItemName.skirt13);
        skirtList.Add(SlotItemName.skirt14);

        skirtList.Add(SlotItemName.skirt20);
        skirtList.Add(SlotItemName.skirt21);
        skirtList.Add(SlotItemName.skirt22);
        skirtList.Add(SlotItemName.skirt23);
        skirtList.Add(SlotItemName.skirt24);

        skirtList.Add(SlotItemName.skirt30);
        skirtList.Add(SlotItemName.skirt31);
        skirtList.Add(SlotItemName.skirt32);
        skirtList.Add(SlotItemName.skirt33);
        skirtList.Add(SlotItemName.skirt34);

        skirtList.Add(SlotItemName.skirt40);
        skirtList.Add(SlotItemName.skirt41);
        skirtList.Add(SlotItemName.skirt42);
        skirtList.Add(SlotItemName.skirt43);
        skirtList.Add(SlotItemName.skirt44);

        skirtTopList = new List<SlotItemName>();
        skirtTopList.Add(SlotItemName.tops00);
        skirtTopList.Add(SlotItemName.tops01);
        skirtTopList.Add(SlotItemName.tops02);
        skirtTopList.Add(SlotItemName.tops03);
        skirtTopList.Add(SlotItemName.tops04);

        skirtTopList.Add(SlotItemName.tops10);
        skirtTopList.Add(SlotItemName.tops11);
        skirtTopList.Add(SlotItemName.tops12);
        skirtTopList.Add(SlotItemName.tops13);
        skirtTopList.Add(SlotItemName.tops14);

        skirtTopList.Add(SlotItemName.tops20);
        skirtTopList.Add(SlotItemName.tops21);
        skirtTopList.Add(SlotItemName.tops22);
        skirtTopList.Add(SlotItemName.tops23);
        skirtTopList.Add(SlotItemName.tops24);

        skirtTopList.Add(SlotItemName.tops30);
        skirtTopList.Add(SlotItemName.tops31);
        skirtTopList.Add(SlotItemName.tops32);
        skirtTopList.Add(SlotItemName.tops33);
        skirtTopList.Add(SlotItemName.tops34);

        skirtTopList.Add(SlotItemName.tops40);
        skirtTopList.Add(SlotItemName.tops41);
        skirtTopList.Add(SlotItemName.tops42);
        skirtTopList.Add(SlotItemName.tops43);
        skirtTopList.Add(SlotItemName.tops44);

        armourListM = new List<SlotItemName>();
        armourListM.Add(SlotItemName.batmanHelmet);
        armourListM.Add(SlotItemName.supermanHelmet);
        armourListM.Add(SlotItemName.spidermanHelmet);

        armourListF = new List<SlotItemName>();
        armourListF.Add(SlotItemName.supergirlHelmet);
        armourListF.Add(SlotItemName.wondarwomanHelmet);

        batList = new List<SlotItemName>();
        batList.Add(SlotItemName.bat1);
        batList.Add(SlotItemName.bat2);
        batList.Add(SlotItemName.bat3);
        batList.Add(SlotItemName.bat4);
        batList.Add(SlotItemName.bat5);
        batList.Add(SlotItemName.bat6);
        batList.Add(SlotItemName.batBaseball);
        batList.Add(SlotItemName.batBroken);
        batList.Add(SlotItemName.batGuiter);
        batList.Add(SlotItemName.batPlastic);
        batList.Add(SlotItemName.batSword);
        batList.Add(SlotItemName.batWoodenPlank);
    }

    /// <summary>
    /// Discards previewed items and the bat, clears the armour flag on the setup held here, then
    /// redresses the model from the setup stored in player data.
    /// </summary>
    private void BackButton()
    {
        currentCustomPlayer.ResetAllCustomization();
        currentCustomPlayer.NoBatInHand();
        playerEquipedSetUp.hasArmour = false;
        SetCustomizedPlayer();
    }

    /// <summary>
    /// The model's current setup becomes the saved one, which is why it is stored in player data
    /// before the snapshot reads it back. The snapshot copies identity, lobby state, inventory,
    /// trophies, streak, stats, fragments and the new setup, and is sent to the server. Local data
    /// is then saved, and the page is redrawn so slot states reflect the new outfit.
    /// </summary>
    private void EquipAndSaveSetup()
    {
        playerEquipedSetUp = currentCustomPlayer.GetPlayerEquipedSetUp();
        gameController.DataManager.GamePlayer.PlayerEquipedSetup = playerEquipedSetUp;

        GamePlayerData gamePlayerData = new GamePlayerData();
        gamePlayerData._id = GamesparksManager.SparkManager().PlayerId();
        gamePlayerData.playerName = gameController.DataManager.GamePlayer.Name;
        gamePlayerData.avatarIndex = playerIndex;
        gamePlayerData.isOnline = true;
        gamePlayerData.playerLobbyState = PlayerLobbyState.LOBBY;
        gamePlayerData.inventory = gameController.DataManager.GamePlayer.Inventroy;
        gamePlayerData.trophy = gameController.DataManager.GamePlayer.Trophy;
        gamePlayerData.winningStreak = gameController.DataManager.GamePlayer.WinningStreak;
        gamePlayerData.playerStats = gameController.DataManager.GamePlayer.PlayerStats;
        gamePlayerData.fragmentCurrencyData = gameController.DataManager.GamePlayer.FragmentCurrencyData;
        gamePlayerData.playerEquipedSetup = gameController.DataManager.GamePlayer.PlayerEquipedSetup;
        GamesparksManager.SparkManager().SaveGamePlayerData(gamePlayerData);

        gameController.DataManager.SaveData();

        NavigatingList();
    }

    /// <summary>
    /// Resets the preview to the saved outfit, leaves the HUD back stack and loads the home scene.
    /// </summary>
    public void HudBackPressed()
    {
        BackButton();
        HUD.Controller().PopBackSubscriber();
        gameController.GoToHomeScene();
    }

    /// <summary>
    /// Dresses the model slot by slot from the saved setup. The head uses SetDefaultHair when the
    /// saved head is defaultHair, and the armour costume is applied only when hasArmour is set.
    /// </summary>
    public void SetCustomizedPlayer()
    {
        var playerSetup = gameController.DataManager.GamePlayer.PlayerEquipedSetup;

        if (playerSetup.head == SlotItemName.defaultHair)
        {
            currentCustomPlayer.SetDefaultHair();
        }
        else
        {
            currentCustomPlayer.SetHeadSlot(playerSetup.head);
        }

        currentCustomPlayer.SetShirtSlot(playerSetup.shirt);
        currentCustomPlayer.SetPantSlot(playerSetup.pant);
        currentCustomPlayer.SetShoeSlot(playerSetup.shoe);
        currentCustomPlayer.SetBatSlot(playerSetup.bat);
        currentCustomPlayer.SetSkinSlot(playerSetup.skinColor);

        if (playerSetup.hasArmour) currentCustomPlayer.SetCostumeSlots(playerSetup.armourChest, true);
    }

    /// <summary>
    /// Entry point for a chosen item, deciding by the bought flag in itemList. An owned item hides
    /// the buy panel and shows the equip state, and an unowned one shows the panel with its price.
    /// The equip check uses the current category, so the item should belong to it.
    /// </summary>
    public void BuyOrEquip(SlotItemName itemName)
    {
        if (itemList.GetItems(itemName).isBought)
        {
            buyPanel.SetActive(false);
            CheckCurrentEquipedSlot(itemName);
        }
        else
        {
            buyPanel.SetActive(true);
            SetUpBuyPanel(itemName);
        }
    }

    /// <summary>
    /// Compares the item with the saved slot for the current category. A match shows EQUIPPED with
    /// the button disabled; otherwise the button shows EQUIP and is enabled. SkirtTop items are
    /// compared against the saved shirt slot, and a category outside these branches leaves the
    /// button unchanged.
    /// </summary>
    void CheckCurrentEquipedSlot(SlotItemName itemName)
    {
        if (category == ItemCategory.Head)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.head)
            {
                equipButton.interactable = false;
                equipButtonText.text = EQUIPPED;
            }
            else
            {
                equipButton.interactable = true;
                equipButtonText.text = EQUIP;
            }
        }
        else if (category == ItemCategory.Shirt)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.shirt)
            {
                equipButton.interactable = false;
                equipButtonText.text = EQUIPPED;
            }
            else
            {
                equipButton.interactable = true;
                equipButtonText.text = EQUIP;
            }
        }
        else if (category == ItemCategory.Pant)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.pant)
            {
                equipButton.interactable = false;
                equipButtonText.text = EQUIPPED;
            }
            else
            {
                equipButton.interactable = true;
                equipButtonText.text = EQUIP;
            }
        }
        else if (category == ItemCategory.Skirt)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.skirt)
            {
                equipButton.interactable = false;
                equipButtonText.text = EQUIPPED;
            }
            else
            {
                equipButton.interactable = true;
                equipButtonText.text = EQUIP;
            }
        }
        else if (category == ItemCategory.SkirtTop)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.shirt)
            {
                equipButton.interactable = false;
                equipButtonText.text = EQUIPPED;
            }
            else
            {
                equipButton.interactable = true;
                equipButtonText.text = EQUIP;
            }
        }
        else if (category == ItemCategory.Shoe)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.shoe)
            {
                equipButton.interactable = false;
                equipButtonText.text = EQUIPPED;
            }
            else
            {
                equipButton.interactable = true;
                equipButtonText.text = EQUIP;
            }
        }
        else if (category == ItemCategory.Armour)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.armourChest)
            {
                equipButton.interactable = false;
                equipButtonText.text = EQUIPPED;
            }
            else
            {
                equipButton.interactable = true;
                equipButtonText.text = EQUIP;
            }
        }
        else if (category == ItemCategory.Bat)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.bat)
            {
                equipButton.interactable = false;
                equipButtonText.text = EQUIPPED;
            }
            else
            {
                equipButton.interactable = true;
                equipButtonText.text = EQUIP;
            }
        }
    }

    /// <summary>
    /// A nonzero premium price decides the display: the premium icon and premium price appear,
    /// otherwise the coin icon and coin price. For example, valueCoin 500 with valueFragment 0
    /// shows the coin icon and "500". Both prices are still kept and both are deducted on purchase.
    /// Every category branch captures the same Pechanium balance and differs only in fragmentType;
    /// an unlisted category keeps the previous values.
    /// </summary>
    void SetUpBuyPanel(SlotItemName itemName)
    {
        selectedItemCoinValue = itemList.GetItems(itemName).valueCoin;
        selectedItemPremiumValue = itemList.GetItems(itemName).valueFragment;
        selectedItemToBuy = itemName;
        coinImage.gameObject.SetActive(false);
        rpImage.gameObject.SetActive(false);

        if (selectedItemPremiumValue == 0)
        {
            coinImage.gameObject.SetActive(true);
            buyPanelItemPrice.text = selectedItemCoinValue.ToString();
        }
        else
        {
            rpImage.gameObject.SetActive(true);
            buyPanelItemPrice.text = selectedItemPremiumValue.ToString();
        }

        if (Category == ItemCategory.Head)
        {
            selectedPeimeumInventory = gameController.DataManager.GamePlayer.Inventroy.Pechanium;
            fragmentType = FragmentType.HAIR;
        }
        else if (Category == ItemCategory.Bat)
        {
            selectedPeimeumInventory = gameController.DataManager.GamePlayer.Inventroy.Pechanium;
            fragmentType = FragmentType.BAT;
        }
        else if (Category == ItemCategory.Shirt || Category == ItemCategory.Pant || Category == ItemCategory.Skirt || Category == ItemCategory.SkirtTop)
        {
            selectedPeimeumInventory = gameController.DataManager.GamePlayer.Inventroy.Pechanium;
            fragmentType = FragmentType.DRESS;
        }
        else if (Category == ItemCategory.Shoe)
        {
            selectedPeimeumInventory = gameController.DataManager.GamePlayer.Inventroy.Pechanium;
            fragmentType = FragmentType.SHOE;
        }
        else if (Category == ItemCategory.Armour)
        {
            selectedPeimeumInventory = gameController.DataManager.GamePlayer.Inventroy.Pechanium;
            fragmentType = FragmentType.ARMOUR;
        }
    }

    /// <summary>
    /// Order of a completed purchase: the item is recorded as bought in player data and in
    /// itemList, then both prices are deducted. The server copy is saved, and the HUD animates the
    /// decrease. The page is redrawn, and the bat quest is checked. The model's current setup is
    /// equipped and saved, and a delayed refresh updates the panel.
    /// </summary>
    void BuyAndEquipCompletion()
    {
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(selectedItemToBuy);
        itemList.BuyItemFromItemList(selectedItemToBuy);
        gameController.DataManager.GamePlayer.Inventroy.DeductCoin(selectedItemCoinValue);
        gameController.DataManager.GamePlayer.Inventroy.DeductPecha(selectedItemPremiumValue);
        GameController.Controller().DataManager.ServerGamePlayerDataSave();
        HUD.Controller().UpdateHUDAfterAddCurrency(TextEffectType.DECREASE);

        NavigatingList();

        equipAnimText.text = "Successfully Equipped !";
        BuyingCosmeticsQuestCheck();
        EquipAndSaveSetup();
        StartCoroutine(DelayedRefreshOnBuy());
    }

    /// <summary>
    /// After the frame ends, BuyOrEquip sees the item as bought, hides the buy panel and sets the
    /// equip button. After one more wait the page is redrawn again.
    /// </summary>
    IEnumerator DelayedRefreshOnBuy()
    {
        yield return Waitings.END_OF_FRAME;
        BuyOrEquip(selectedItemToBuy);
        yield return Waitings.WAIT_ONE;
        NavigatingList();
    }

    /// <summary>
    /// Both balances must cover their prices: coins against the coin price and the captured premium
    /// balance against the premium price. For example, 1000 coins and a 500 coin, 0 premium item
    /// goes straight through. Items with a premium price also need VIPState.ELITE, and without it a
    /// restricted-access popup appears with nothing deducted. A shortfall in either balance shows
    /// "Not enough resources".
    /// </summary>
    void BuyButtonPressed()
    {
        if (gameController.DataManager.GamePlayer.Inventroy.Coin >= selectedItemCoinValue && selectedPeimeumInventory >= selectedItemPremiumValue)
        {
            if (selectedItemPremiumValue == 0)
            {
                BuyAndEquipCompletion();
                AnalyticsManager.Controller().GameShopItem(selectedItemToBuy.ToString());
                audioController.PlayCommonSound(CommonSounds.Purchase);
            }
            else
            {
                if (gameController.GetVipState == VIPState.ELITE)
                {
                    BuyAndEquipCompletion();
                    AnalyticsManager.Controller().PremiumCostume(selectedItemToBuy.ToString());
                    audioController.PlayCommonSound(CommonSounds.Purchase);
                }
                else
                {
                    UniversalPopUp.Controller().AccessRestrictedSection();
                    audioController.PlayCommonSound(CommonSounds.Notification);
                }
            }
        }
        else
        {
            ToastMessageScript.Controller().showToastOnUiThread("Not enough resources");
            equipAnimText.text = "Not enough resources";
            audioController.PlayCommonSound(CommonSounds.Notification);
        }
    }

    /// <summary>
    /// Runs the purchase at once, then waits Waitings.WAIT_ONE before the coroutine ends.
    /// </summary>
    IEnumerator BuyButtonRoutine()
    {
        BuyButtonPressed();
        yield return Waitings.WAIT_ONE;
    }

    public void ShowTheSavedItemBoughtList()
    {
        int count = gameController.DataManager.GamePlayer.ItemBoughtList.Count;
    }

    /// <summary>
    /// Only bat purchases report progress, as one BUY_BAT event.
    /// </summary>
    void BuyingCosmeticsQuestCheck()
    {
        if (category == ItemCategory.Bat)
            GameController.Controller().DataManager.EventManager.EventCompleted(CoreData.Event.BUY_BAT, 1);
    }

    /// <summary>
    /// Leaves the back-button controller's stack first, then follows the same exit as the HUD back
    /// button.
    /// </summary>
    public void BackPressed()
    {
        BackButtonController.backController.PopBackButtonSubscriber();
        HudBackPressed();
    }
}
