/*
 * Runs the character-creation screen. The player steps through a row of preset models with the
 * left and right arrows or jumps between gender groups, browses hair, face and skin items six at a
 * time, and then commits the chosen avatar. Awake builds the item lists and caches each model's
 * slots component, and Start wires every button and shows the first page. After that, most actions
 * lead to UpdatePlayer, which walks models in and out, and to NavigatingList, which fills the six
 * item buttons. The shared state is the model index, the current category and the six page
 * counters. Continue runs EquipCreatPlayerAndExit, which saves the player and loads the next
 * scene, while coroutines briefly lock buttons during each model change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Implementing IBackButtonSubscriber lets BackButtonController send back presses to BackPressed
/// once Start has registered this object.
/// </summary>
public class PlayerCreationNewController : MonoBehaviour, IBackButtonSubscriber
{
    /// <summary>
    /// models and players are parallel lists: players[i] is the PlayerCustomizedSlots component of
    /// models[i], so both are read with the same currentSelectedPlayerIndex. Awake needs at least
    /// one model.
    /// </summary>
    public List<PlayerCreationNewModel> models;
    public GameObject _3dPlayerPanel, randomPanel;
    public Button randomOkButton, randomCloseButton;
    public GameObject resetPanel;
    public Button resetOkButton, resetCloseButton;
    public Sprite categorySelected, categoryNotSelected;
    /// <summary>
    /// These are the highest indices the right arrow may reach in each gender group. The female
    /// group starts at maleNumber + 1 (6), so the male models sit at 0..5 and the female models at
    /// 6..8, and models needs at least femaleNumber + 1 entries.
    /// </summary>
    private int maleNumber = 5, femaleNumber = 8;
    private List<PlayerCustomizedSlots> players = new List<PlayerCustomizedSlots>();
    private PlayerCustomizedSlots currentSelectedPlayer;
    private PlayerCreationNewModel currentSelectedModel;
    private PlayerEquipedSetup playerEquipedSetup;
    public bool skipTutorial;
    GameController gameController;

    /// <summary>
    /// lastSelectedPlayerIndex holds the model shown before a change so ChangingThePlayer can walk
    /// it away. Both indices start at 0, so the first UpdatePlayer only walks model 0 in.
    /// </summary>
    private int currentSelectedPlayerIndex, lastSelectedPlayerIndex;
    private bool isMale = true;
    ItemCategory category;
    public Button buttonMale, buttonFemale;
    public Button buttonHair;
    private TextMeshProUGUI buttonHairText;
    public Button buttonFace;
    private TextMeshProUGUI buttonFaceText;
    public Button buttonSkin;
    private TextMeshProUGUI buttonSkinText;
    public CreationItem[] buttonItems;
    public Button buttonUIRight;
    public Button buttonUILeft;
    public Button buttonPlayerRight;
    public Button buttonPlayerLeft;
    public Button buttonContinue;
    public Button buttonRandom;
    public Button buttonReset;
    /// <summary>
    /// These are the list indices shown by buttonItems[0..5]. They stay one apart, start at 0..5
    /// and move together by 6 per page, so the second page shows items 6..11.
    /// </summary>
    private int buttonCount0 = 0, buttonCount1 = 1, buttonCount2 = 2, buttonCount3 = 3, buttonCount4 = 4, buttonCount5 = 5;
    /// <summary>
    /// Holds the length of the current category's list. It is set before each NavigatingList call,
    /// and any counter that reaches it hides its button.
    /// </summary>
    private int selectedItemListCount;
    private List<SlotItemName> headListM, headListF;
    private List<SlotItemName> faceList;
    private List<SlotItemName> skinList;
    public Color32 selectedTextColor, notSelectedTextColor;
    /// <summary>
    /// Gates only the gender buttons; it stays false for the Waitings.WAIT_FOUR period after each
    /// gender switch or after Start.
    /// </summary>
    private bool interactionAvailable = true;
    static UnityEngine.Events.UnityAction aff;

    /// <summary>
    /// Runs before Start, so the item lists and the players list exist before Start pages items.
    /// The text caches expect the first child of each category button to carry a TextMeshProUGUI.
    /// </summary>
    private void Awake()
    {
        gameController = GameController.Controller();
        InitiateLists();

        for(int i = 0; i< models.Count; i++)
        {
            players.Add(models[i].GetComponent<PlayerCustomizedSlots>());
        }
        currentSelectedPlayer = players[0];

        buttonHairText = buttonHair.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        buttonSkinText = buttonSkin.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        buttonFaceText = buttonFace.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Registration happens here so back presses reach BackPressed for as long as this screen
        // is up.
        BackButtonController.backController.AddSubscriber(this);

        // Keeps the right player arrow disabled while the first model makes its entrance.
        StartCoroutine(PlayerArrivalWAit());

        category = ItemCategory.Head;
        playerEquipedSetup = new PlayerEquipedSetup();
        // isMale still holds its initial true at this point, so the male hair list sets the count.
        if (isMale)
        {
            selectedItemListCount = headListM.Count;
        }
        else
        {
            selectedItemListCount = headListF.Count;
        }
        // Both indices are 0 here, so UpdatePlayer walks model 0 into the spotlight without a
        // walk-away.
        UpdatePlayer();
        ButtonInteraction();
        // Counters are put back to 0..5 before NavigatingList fills the first page of the head
        // category.
        ResetButtonCounts();
        NavigatingList();

        // Start shows the first page and the first model, so nothing lies to the left of either.
        buttonUILeft.interactable = false;
        buttonPlayerLeft.interactable = false;


        models[currentSelectedPlayerIndex].gameObject.SetActive(true);
        interactionAvailable = true;
        InteractionCountDown();
    }

    #region getter and .setter
    public PlayerCustomizedSlots CurrentSelectedPlayer => currentSelectedPlayer;

    public ItemCategory Category => category;

    public bool IsMale => isMale;
    #endregion





    private void SetActiveCurrentSelectedPlayer()
    {
        currentSelectedPlayer = players[currentSelectedPlayerIndex];
    }


    /// <summary>
    /// AddListener stacks handlers, so this must run only once or every button would fire its
    /// handler several times.
    /// </summary>
    private void ButtonInteraction()
    {
        buttonPlayerRight.onClick.AddListener(() => ButtonPlayerRight());
        buttonPlayerLeft.onClick.AddListener(() => ButtonPlayerLeft());

        // The counter shift must come before NavigatingList so the buttons are filled from the new
        // page. Highlights are cleared because different items now sit under the buttons.
        buttonUILeft.onClick.AddListener(() => { ButtonCountMinus(); NavigatingList(); DeselectAllShowCaseButton(); });
        buttonUIRight.onClick.AddListener(() => { ButtonCountPlus(); NavigatingList(); DeselectAllShowCaseButton(); });
        buttonHair.onClick.AddListener(() => HairSelected());
        buttonFace.onClick.AddListener(() => FaceSelected());
        buttonSkin.onClick.AddListener(() => SkinSelected());
        // Confirming the reset only clears the customization of the model on show; other models
        // keep theirs.
        resetOkButton.onClick.AddListener(() => 
        {
            resetPanel.SetActive(false);
            currentSelectedPlayer.ResetAllCustomization();
        });
        buttonReset.onClick.AddListener(() => { resetPanel.SetActive(true); });
        resetCloseButton.onClick.AddListener(() => { resetPanel.SetActive(false); });
        buttonRandom.onClick.AddListener(() => { });
        buttonContinue.onClick.AddListener(() => EquipCreatPlayerAndExit());
        // The previous index is saved before the jump to 0, the first male model, so the old model
        // walks away. The pressed button stays disabled, and the other gender button returns after
        // WAIT_THREE. HairSelected then resets the item page to head items, page one.
        buttonMale.onClick.AddListener(() =>
        {
            if (interactionAvailable)
            {
                lastSelectedPlayerIndex = currentSelectedPlayerIndex;
                isMale = true;
                buttonMale.interactable = false;
                StartCoroutine(GenderButtonActivation(buttonFemale));
                currentSelectedPlayerIndex = 0;
                buttonPlayerLeft.interactable = false;
                buttonPlayerRight.interactable = true;
                currentSelectedPlayer = players[currentSelectedPlayerIndex];
                currentSelectedModel = models[currentSelectedPlayerIndex];
                UpdatePlayer();
                HairSelected();
                DeselectAllShowCaseButton();
                InteractionCountDown();
            }
        });
        buttonFemale.onClick.AddListener(() =>
        {
            if (interactionAvailable)
            {
                lastSelectedPlayerIndex = currentSelectedPlayerIndex;
                isMale = false;
                buttonFemale.interactable = false;
                StartCoroutine(GenderButtonActivation(buttonMale));
                // Index 6 equals maleNumber + 1, the same lower bound ButtonLeftRoutine uses for
                // the female group.
                currentSelectedPlayerIndex = 6;
                buttonPlayerLeft.interactable = false;
                buttonPlayerRight.interactable = true;
                currentSelectedPlayer = players[currentSelectedPlayerIndex];
                currentSelectedModel = models[currentSelectedPlayerIndex];
                UpdatePlayer();
                HairSelected();
                DeselectAllShowCaseButton();
                InteractionCountDown();
            }
        });
    }
    /// <summary>
    /// StartCoroutine runs ChangingThePlayer up to its first yield at once, so the new model is
    /// activated and the old one sent away before the current fields are reassigned here.
    /// </summary>
    private void UpdatePlayer()
    {
        StartCoroutine(ChangingThePlayer());
        currentSelectedPlayer = players[currentSelectedPlayerIndex];
        currentSelectedModel = models[currentSelectedPlayerIndex];
        UpdateUIElements();
    }
    /// <summary>
    /// The new model is activated first, and WalkToSpotLight follows one frame later. Models that
    /// walked away are not deactivated here.
    /// </summary>
    private IEnumerator ChangingThePlayer()
    {
        models[currentSelectedPlayerIndex].gameObject.SetActive(true);
        if (lastSelectedPlayerIndex != currentSelectedPlayerIndex) 
        {
            models[lastSelectedPlayerIndex].WalkAwayFromSpotLight();
        }
        yield return Waitings.END_OF_FRAME;
        models[currentSelectedPlayerIndex].WalkToSpotLight(isMale);
        yield return Waitings.END_OF_FRAME;
    }
    private void UpdateUIElements()
    {

    }
    /// <summary>
    /// Each category method clears every category button and sets the paging back to page one, then
    /// highlights its own button, takes the count from its list and refills. The hair count depends
    /// on gender: 15 items for male, 8 for female.
    /// </summary>
    private void HairSelected()
    {
        DeselectAllCategoryButton();
        category = ItemCategory.Head;
        buttonHair.image.sprite = categorySelected;
        buttonHairText.color = selectedTextColor;

        if (isMale)
        {
            selectedItemListCount = headListM.Count;
        }
        else
        {
            selectedItemListCount = headListF.Count;
        }
        NavigatingList();
    }
    /// <summary>
    /// The skin list holds 5 entries, so only buttons 0..4 show and the right arrow ends up
    /// disabled.
    /// </summary>
    private void SkinSelected()
    {
        DeselectAllCategoryButton();
        category = ItemCategory.Skin;
        buttonSkin.image.sprite = categorySelected;
        buttonSkinText.color = selectedTextColor;
        selectedItemListCount = skinList.Count;
        NavigatingList();
    }
    /// <summary>
    /// faceList is built empty, so the count is 0 and all six item buttons are hidden.
    /// </summary>
    private void FaceSelected()
    {
        DeselectAllCategoryButton();
        category = ItemCategory.Face;
        buttonFace.image.sprite = categorySelected;
        buttonFaceText.color = selectedTextColor;
        selectedItemListCount = faceList.Count;
        NavigatingList();
    }
    /// <summary>
    /// Putting the counters back on page one is why the left arrow is disabled here. The right
    /// arrow's state is set by the NavigatingList call that follows.
    /// </summary>
    private void DeselectAllCategoryButton()
    {
        ResetButtonCounts();
        buttonUILeft.interactable = false;
        buttonHair.image.sprite = categoryNotSelected;
        buttonFace.image.sprite = categoryNotSelected;
        buttonSkin.image.sprite = categoryNotSelected;
        buttonHairText.color = notSelectedTextColor;
        buttonSkinText.color = notSelectedTextColor;
        buttonFaceText.color = notSelectedTextColor;
    }
    private void DeactivateAllModels(int last)
    {
        for(int i=0; i<models.Count; i++)
        {
            if(i != last)
            {
                models[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Runs as a coroutine so the arrows can be re-enabled after the walk delay.
    /// </summary>
    private void ButtonPlayerRight()
    {
        StartCoroutine(ButtonRightRoutine());
    }
    private void ButtonPlayerLeft()
    {
        StartCoroutine(ButtonLeftRoutine());
    }
    /// <summary>
    /// Both arrows are disabled during WAIT_THREE. Afterwards the right arrow returns, and the left
    /// arrow returns unless the index sits at its group's lower bound: 0 for male, maleNumber + 1 =
    /// 6 for female. For example, moving left from female 7 to 6 leaves the left arrow disabled.
    /// </summary>
    private IEnumerator ButtonLeftRoutine()
    {
        lastSelectedPlayerIndex = currentSelectedPlayerIndex;
        currentSelectedPlayerIndex--;
        buttonPlayerRight.interactable = false;
        buttonPlayerLeft.interactable = false;
        currentSelectedPlayer = players[currentSelectedPlayerIndex];
        currentSelectedModel = models[currentSelectedPlayerIndex];
        Debug.Log("playerIndex :" + currentSelectedPlayerIndex);
        UpdatePlayer();
        HairSelected();
        yield return Waitings.WAIT_THREE;
        buttonPlayerRight.interactable = true;
        if (isMale)
        {
            if (currentSelectedPlayerIndex <= 0)
            {
                currentSelectedPlayerIndex = 0;
                buttonPlayerLeft.interactable = false;
            }
            else
            {
                buttonPlayerLeft.interactable = true;
            }
        }
        else
        {
            if (currentSelectedPlayerIndex <= maleNumber + 1)
            {
                currentSelectedPlayerIndex = maleNumber + 1;
                buttonPlayerLeft.interactable = false;
            }
            else
            {
                buttonPlayerLeft.interactable = true;
            }
        }
    }
    /// <summary>
    /// Mirrors ButtonLeftRoutine against the upper bounds. Moving right from male 4 to 5
    /// (maleNumber) or from female 7 to 8 (femaleNumber) leaves the right arrow disabled.
    /// </summary>
    private IEnumerator ButtonRightRoutine()
    {
        lastSelectedPlayerIndex = currentSelectedPlayerIndex;
        currentSelectedPlayerIndex++;
        buttonPlayerRight.interactable = false;
        buttonPlayerLeft.interactable = false;
        currentSelectedPlayer = players[currentSelectedPlayerIndex];
        currentSelectedModel = models[currentSelectedPlayerIndex];
        Debug.Log("playerIndex :" + currentSelectedPlayerIndex);
        UpdatePlayer();
        HairSelected();
        yield return Waitings.WAIT_THREE;
        buttonPlayerLeft.interactable = true;
        if (isMale)
        {
            if (currentSelectedPlayerIndex >= maleNumber)
            {
                currentSelectedPlayerIndex = maleNumber;
                buttonPlayerRight.interactable = false;
            }
            else
            {
                buttonPlayerRight.interactable = true;
            }
        }
        else
        {
            if (currentSelectedPlayerIndex >= femaleNumber)
            {
                currentSelectedPlayerIndex = femaleNumber;
                buttonPlayerRight.interactable = false;
            }
            else
            {
                buttonPlayerRight.interactable = true;
            }
        }
    }
    /// <summary>
    /// Each of the six slots is shown only if its counter is below selectedItemListCount, and it
    /// receives the item and its index. buttonUIRight is overwritten by every block, so slot 5
    /// decides it. With 15 male hairs, page two (6..11) has 11 &lt; 15, so the right arrow is on.
    /// Page three (12..17) has 17 &gt;= 15, so the right arrow is off and slots 3..5 are hidden.
    /// data must hold at least selectedItemListCount items.
    /// </summary>
    public void SetButtonsForProduct(List<SlotItemName> data)
    {
        if (buttonCount0 < selectedItemListCount)
        {
            buttonItems[0].gameObject.SetActive(true);
            buttonItems[0].setItemDescription(data[buttonCount0], buttonCount0);
            buttonUIRight.interactable = true;
        }
        else
        {
            buttonItems[0].gameObject.SetActive(false);
            buttonUIRight.interactable = false;
        }

        if (buttonCount1 < selectedItemListCount)
        {
            buttonItems[1].gameObject.SetActive(true);
            buttonItems[1].setItemDescription(data[buttonCount1], buttonCount1);
            buttonUIRight.interactable = true;
        }
        else
        {
            buttonItems[1].gameObject.SetActive(false);
            buttonUIRight.interactable = false;
        }

        if (buttonCount2 < selectedItemListCount)
        {
            buttonItems[2].gameObject.SetActive(true);
            buttonItems[2].setItemDescription(data[buttonCount2], buttonCount2);
            buttonUIRight.interactable = true;
        }
        else
        {
            buttonItems[2].gameObject.SetActive(false);
            buttonUIRight.interactable = false;
        }

        if (buttonCount3 < selectedItemListCount)
        {
            buttonItems[3].gameObject.SetActive(true);
            buttonItems[3].setItemDescription(data[buttonCount3], buttonCount3);
            buttonUIRight.interactable = true;
        }
        else
        {
            buttonItems[3].gameObject.SetActive(false);
            buttonUIRight.interactable = false;
        }

        if (buttonCount4 < selectedItemListCount)
        {
            buttonItems[4].gameObject.SetActive(true);
            buttonItems[4].setItemDescription(data[buttonCount4], buttonCount4);
            buttonUIRight.interactable = true;
        }
        else
        {
            buttonItems[4].gameObject.SetActive(false);
            buttonUIRight.interactable = false;
        }

        if (buttonCount5 < selectedItemListCount)
        {
            buttonItems[5].gameObject.SetActive(true);
            buttonItems[5].setItemDescription(data[buttonCount5], buttonCount5);
            buttonUIRight.interactable = true;
        }
        else
        {
            buttonItems[5].gameObject.SetActive(false);
            buttonUIRight.interactable = false;
        }
    }
    /// <summary>
    /// The loop uses a fixed count of six, so buttonItems needs at least six entries.
    /// </summary>
    public void DeselectAllShowCaseButton()
    {
        for(int i = 0; i < 6; i++)
        {
            buttonItems[i].DeselectButton();
        }
    }
    /// <summary>
    /// Picks the list from the category and, for head items, from the gender. Any other category
    /// leaves the buttons as they were.
    /// </summary>
    private void NavigatingList()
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
        else if (category == ItemCategory.Skin)
        {
            SetButtonsForProduct(skinList);
        }
        else if (category == ItemCategory.Face)
        {
            SetButtonsForProduct(faceList);
        }
    }
    /// <summary>
    /// Moves every slot forward one page and enables the left arrow. The right-arrow value set here
    /// is overwritten by the NavigatingList call that follows in the listener.
    /// </summary>
    private void ButtonCountPlus()
    {
        buttonCount0 += 6;
        buttonCount1 += 6;
        buttonCount2 += 6;
        buttonCount3 += 6;
        buttonCount4 += 6;
        buttonCount5 += 6;

        buttonUILeft.interactable = true;
        if (buttonCount0 > selectedItemListCount || buttonCount1 > selectedItemListCount || buttonCount2 > selectedItemListCount
            || buttonCount3 > selectedItemListCount || buttonCount4 > selectedItemListCount || buttonCount5 > selectedItemListCount)
        {
            buttonUIRight.interactable = false;
        }
        else
        {
            buttonUIRight.interactable = true;
        }
    }
    /// <summary>
    /// Moves back one page. Returning to page one puts buttonCount0 at 0, which disables the left
    /// arrow; NavigatingList then sets the final right-arrow state.
    /// </summary>
    private void ButtonCountMinus()
    {
        buttonCount0 -= 6;
        buttonCount1 -= 6;
        buttonCount2 -= 6;
        buttonCount3 -= 6;
        buttonCount4 -= 6;
        buttonCount5 -= 6;

        buttonUIRight.interactable = true;
        if (buttonCount0 <= 0 || buttonCount1 < 0 || buttonCount2 < 0 || buttonCount3 < 0 || buttonCount4 < 0 || buttonCount5 < 0)
        {
            buttonUILeft.interactable = false;
        }
        else
        {
            buttonUILeft.interactable = true;
        }
    }

    /// <summary>
    /// Restores the page-one layout: slot i shows index i.
    /// </summary>
    private void ResetButtonCounts()
    {
        buttonCount0 = 0;
        buttonCount1 = 1;
        buttonCount2 = 2;
        buttonCount3 = 3;
        buttonCount4 = 4;
        buttonCount5 = 5;
    }

    /// <summary>
    /// Insertion order is display order and gives the index passed to setItemDescription. The lists
    /// hold 15 male hairs, 8 female hairs, 0 faces and 5 skins.
    /// </summary>
    private void InitiateLists()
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

        faceList = new List<SlotItemName>();

        skinList = new List<SlotItemName>();
        skinList.Add(SlotItemName.skin0);
        skinList.Add(SlotItemName.skin1);
        skinList.Add(SlotItemName.skin2);
        skinList.Add(SlotItemName.skin3);
        skinList.Add(SlotItemName.skin4);
    }
    /// <summary>
    /// Sets up the local player from the server id, the name and the chosen index, fills the daily
    /// rewards and stores the avatar and its equipped setup. It then adds the starter items, sends
    /// analytics and syncs with the server's player data.
    /// </summary>
    private void EquipCreatPlayerAndExit()
    {
        Debug.Log("G sprk:" + GamesparksManager.SparkManager().PlayerId());
        Debug.Log(GamesparksManager.SparkManager().GetPlayerName());
        gameController.DataManager.InitGamePlayer(GamesparksManager.SparkManager().PlayerId(),GamesparksManager.SparkManager().GetPlayerName(), currentSelectedPlayerIndex);
        Debug.Log("plyer Index: " + currentSelectedPlayerIndex);
        
        GameController.Controller().DataManager.DailyReward.PopulateRewardList();
        
        GameController.Controller().DataManager.GamePlayer.AvatarIndex = currentSelectedPlayerIndex;

        // The setup is built for the current gender before it is read back, so the local player
        // holds the current customization when the server data is assembled below.
        currentSelectedPlayer.PlayerEquipedSetupCreation(isMale);
        playerEquipedSetup = currentSelectedPlayer.GetPlayerEquipedSetUp();
        GameController.Controller().DataManager.GamePlayer.PlayerEquipedSetup = playerEquipedSetup;
        
        // In the else branch this local list is replaced by the server's itemBoughtList.
        ItemBoughtList();

        FirebaseAnalytics.Controller().PlayerCreated(GamesparksManager.SparkManager().GetPlayerName());
        AnalyticsManager.Controller().SendCharacterChoice(currentSelectedPlayerIndex);

        var serverGamePlayerData = GamesparksManager.SparkManager().GetGamePlayerData;
        // A null server inventory is treated as having no saved player, so a new record is built
        // from local values and saved. Otherwise the server's fields overwrite the local ones,
        // including the AvatarIndex and PlayerEquipedSetup set above.
        if(serverGamePlayerData.inventory == null)
        {
            Debug.LogError("THIS IS UNTER IF");

            GamePlayerData data = new GamePlayerData();
            data._id = GamesparksManager.SparkManager().PlayerId();
            data.playerName = GamesparksManager.SparkManager().GetPlayerName();
            data.avatarIndex = currentSelectedPlayerIndex;
            data.isOnline = true;
            data.playerLobbyState = PlayerLobbyState.LOBBY;
            data.inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
            data.trophy = GameController.Controller().DataManager.GamePlayer.Trophy;
            data.winningStreak = GameController.Controller().DataManager.GamePlayer.WinningStreak;
            data.playerStats = GameController.Controller().DataManager.GamePlayer.PlayerStats;
            data.fragmentCurrencyData = GameController.Controller().DataManager.GamePlayer.FragmentCurrencyData;
            data.playerEquipedSetup = GameController.Controller().DataManager.GamePlayer.PlayerEquipedSetup;
            data.unlockedStageList = new List<int>();
            data.unlockedStageList = GameController.Controller().DataManager.GetMiscGameData.UnlockedStageList();
            GamesparksManager.SparkManager().SaveGamePlayerData(data);
        }
        else
        {
            Debug.LogError("THIS IS UNDER ELSE");
            var xyz = GamesparksManager.SparkManager().GetGamePlayerData;
            Debug.LogError(xyz.playerName);
            GameController.Controller().DataManager.GamePlayer.GamesparkId = GamesparksManager.SparkManager().GetGamePlayerData._id;
            GameController.Controller().DataManager.GamePlayer.Name = GamesparksManager.SparkManager().GetGamePlayerData.playerName;
            GameController.Controller().DataManager.GamePlayer.AvatarIndex = GamesparksManager.SparkManager().GetGamePlayerData.avatarIndex;
            GameController.Controller().DataManager.GamePlayer.Inventroy = GamesparksManager.SparkManager().GetGamePlayerData.inventory;
            GameController.Controller().DataManager.GamePlayer.Trophy = GamesparksManager.SparkManager().GetGamePlayerData.trophy;
            GameController.Controller().DataManager.GamePlayer.WinningStreak = GamesparksManager.SparkManager().GetGamePlayerData.winningStreak;
            GameController.Controller().DataManager.GamePlayer.PlayerStats = GamesparksManager.SparkManager().GetGamePlayerData.playerStats;
            GameController.Controller().DataManager.GamePlayer.FragmentCurrencyData = GamesparksManager.SparkManager().GetGamePlayerData.fragmentCurrencyData;
            GameController.Controller().DataManager.GamePlayer.PlayerEquipedSetup = GamesparksManager.SparkManager().GetGamePlayerData.playerEquipedSetup;
            GameController.Controller().DataManager.GamePlayer.League = GamesparksManager.SparkManager().GetGamePlayerData.league;
            GameController.Controller().DataManager.GamePlayer.GetMMR = GamesparksManager.SparkManager().GetGamePlayerData.MMR;
            GameController.Controller().DataManager.GamePlayer.GamesparkId = GamesparksManager.SparkManager().GetGamePlayerData._id;
            GameController.Controller().DataManager.GamePlayer.PhoneNumber = GamesparksManager.SparkManager().GetGamePlayerData.phoneNumber;
            GameController.Controller().DataManager.GamePlayer.IsRegistered = GamesparksManager.SparkManager().GetGamePlayerData.isRegistered;
            GameController.Controller().DataManager.GamePlayer.UnlockedStage = GamesparksManager.SparkManager().GetGamePlayerData.unlockedStageList;
            GameController.Controller().DataManager.GamePlayer.ItemBoughtList = GamesparksManager.SparkManager().GetGamePlayerData.itemBoughtList;

            // Stage unlocks from the server are also passed to the misc game data.
            GameController.Controller().DataManager.GetMiscGameData.SetStageDataFromServer(GamesparksManager.SparkManager().GetGamePlayerData.unlockedStageList);
        }

        // Both saves run on either branch.
        GameController.Controller().DataManager.ServerGamePlayerDataSave();
        GameController.Controller().DataManager.SaveData();

        // The tutorial path sets up a bot PVP match at a fixed location with the player's own id
        // as the next player. It raises coins to at least 15000 and Pechanium to at least 2000 and
        // never lowers them, so 12000 coins become 15000 while 20000 stays. It saves again because
        // the inventory may have changed.
        if (!skipTutorial) {
            gameController.DataManager.GameLocation.CurrentSelectedLocation = "MIRPUR";
            gameController.IsPVP = true;
            GameController.Controller().IsBotMatch = true;
            GamesparksManager.SparkManager().DeleteIncompleteChallenge();
            GamesparksManager.SparkManager().NextPlayerId = GamesparksManager.SparkManager().PlayerId();
            GameController.Controller().DataManager.SelectBot();
            GameController.Controller().IsSpecialShotAvailable = true;

            //if coins are less then add some
            if (gameController.DataManager.GamePlayer.Inventroy.Coin < 15000)
            {
                gameController.DataManager.GamePlayer.Inventroy.Coin = 15000;
            }
            if(gameController.DataManager.GamePlayer.Inventroy.Pechanium < 2000)
            {
                gameController.DataManager.GamePlayer.Inventroy.Pechanium = 2000;
            }

            gameController.DataManager.SaveData();
            
            GameController.Controller().GoToTutorialScene();
        }
        else
        gameController.GoToHomeScene();
    }
    private void InteractionCountDown()
    {
        StartCoroutine(InteractionCountDownRoutine());
    }
    /// <summary>
    /// interactionAvailable stays false for the WAIT_FOUR period, so the gender buttons ignore
    /// presses until it ends.
    /// </summary>
    private IEnumerator InteractionCountDownRoutine()
    {
        interactionAvailable = false;
        yield return Waitings.WAIT_FOUR;
        interactionAvailable = true;
    }
    /// <summary>
    /// Re-enables the other gender's button after the delay. The button just pressed stays disabled
    /// until the other gender is chosen.
    /// </summary>
    private IEnumerator GenderButtonActivation(Button button)
    {
        yield return Waitings.WAIT_THREE;
        button.interactable = true;
    }

    /// <summary>
    /// Adds the starter clothing, the first hair of each gender and a bat to the local bought list.
    /// </summary>
    private void ItemBoughtList()
    {
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(SlotItemName.shirt00);
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(SlotItemName.pant00);
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(SlotItemName.skirt00);
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(SlotItemName.tops00);
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(SlotItemName.sandle00);
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(SlotItemName.hairBoy1);
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(SlotItemName.hairGirl1);
        gameController.DataManager.GamePlayer.ItemBoughtList.Add(SlotItemName.bat1);
    }

    IEnumerator PlayerArrivalWAit()
    {
        buttonPlayerRight.interactable = false;

        yield return Waitings.WAIT_THREE;

        buttonPlayerRight.interactable = true;
    }

    /// <summary>
    /// Back never leaves this screen. Outside the editor it shows a toast, and in the editor it
    /// does nothing.
    /// </summary>
    public void BackPressed()
    {
        if(!Application.isEditor)
            ToastMessageScript.Controller().showToastOnUiThread("Please Complete creating the player.");
    }
}
