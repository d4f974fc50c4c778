/*
 * Runs the home scene. It wires the navigation buttons and side panels to itself, resets match
 * flags and saves player data on start, asks the server for tournament and league data, and fills
 * in the player name, trophy count, picture and VIP badge. Tab changes go through ButtonClicked:
 * it raises an input barrier and starts the current tab's exit, and the new tab's entry coroutine
 * polls isDefaultState until an exit routine sets it. Internet status is polled on a repeating
 * timer, and the back button needs a second press within a short window to quit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Responses;


public class HomeSceneControllerTemp : MonoBehaviour, IHomeButtonUser ,IHUDBackUser , IBackButtonSubscriber
{
    public Button profileWindowButton;
    public Button playButton;
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI trophiNumber;
    public Image playerImage;
    public Image leagueBadge;
    public TextMeshProUGUI leagueName;
    public Image leagueBanner;
    private GameController controller;
    public Button backButton;
    public HomeSceneAnimController animController;

    public SettingPanelCnroller settingPanelCnroller;
    public PlayerStateController playerStateController;

    public ShopHomeControllerNew shopHomeControllerNew;
    public InventoryController inventoryController;
    public FeedbackController feedbackController;
    public LeagueController leagueController;

    private IAudioController audioController;
    private HomeSceneButtonState homeSceneState;

    [Header("Button Interface")]
    public FacilityUI settings, home, shopButton,inventoryButton,leagueButton;
    /// <summary>
    /// Handshake flag. ButtonClicked clears it, and AnimExit, SettingsPanelExit,
    /// ResetInventoryButton or a customization-scene exit set it again. Entry coroutines wait on
    /// it.
    /// </summary>
    public bool isDefaultState;
    /// <summary>
    /// Blocks input during transitions. It is activated by ButtonClicked branches and hidden by
    /// DeactivateBarrier, which the anim controller calls at the end of ItemEntry.
    /// </summary>
    public GameObject barrierGo;

    /// <summary>
    /// True during the window after the first back press; a second press in that window quits.
    /// </summary>
    private bool quitEnabled;

    public ChestController chestContoller;
    public VelrolorShopController velrolorShopController;
    private void Awake()
    {
        controller = GameController.Controller();
        audioController = AudioController.GetAudioController();

        chestContoller = GetComponent<ChestController>();
        home.Initiate(this);
        settings.Initiate(this);
        shopButton.Initiate(this);
        inventoryButton.Initiate(this);
        leagueButton.Initiate(this);

        settingPanelCnroller.SetController(this);
        shopHomeControllerNew.SetController(this);

        leagueController.SetController(this);
        // The subscription status is requested only when a phone number is stored. Waiting reads
        // IsAlreadySubscribed only after its initial wait.
        if (GameController.Controller().DataManager.GamePlayer.PhoneNumber != string.Empty)
        {
            VelrolorAPIController.Contoller().GetUserSubscriptionStatus(GameController.Controller().DataManager.GamePlayer.PhoneNumber);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Clears leftover match state from a previous game, such as opponent disconnect, bot, PvP
        // and tournament flags, before the home scene is used.
        FirebaseManager.Controller().ResetMatchData();
        GamesparksManager.SparkManager().IsOpponentPlayerDisconnected = false;
        GameController.Controller().IsBotMatch = false;
        GameController.Controller().DataManager.ServerGamePlayerDataSave();
        CheckActiveTournament();

        // Only the tournament IDs "TL" and "TL2" request a tournament leaderboard, passing 3 as
        // the second argument.
        if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL" 
            || GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL2")
        {
            GamesparksManager.SparkManager().TournamentLeaderboardDataRequest(GameController.Controller().DataManager.GamePlayer.EnteredTournamentID, 3);
        }
          
        AnalyticsManager.Controller().HomeSceneEvent();
        Time.timeScale = 1;
        // Subscribing here routes the device back button to BackPressed.
        BackButtonController.backController.AddSubscriber(this);
        GameController.Controller().IsPVP = false;
        GameController.Controller().IsTournamentMatch = false;
        UniversalPopUp.Controller().DeactivateLoading();

        homeSceneState = HomeSceneButtonState.HOME_STATE;
        ((TMP_Text)playerName).text = controller.DataManager.GamePlayer.Name;
        
        ((TMP_Text)trophiNumber).text = controller.DataManager.GamePlayer.Trophy.TrophyAmount.ToString();

        audioController.PlayRegularBackground();
        playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();

        playButton.onClick.AddListener(delegate
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            PlayButtonPressed();
        });

        backButton.onClick.AddListener(delegate
        {
            audioController.PlayCommonSound(CommonSounds.BackButton);
        });

        profileWindowButton.onClick.AddListener(delegate
        {
            audioController.PlayCommonSound(CommonSounds.Instant);
            playerStateController.ActivatePlayerState();
        });

        // Checks connectivity every 3 seconds, starting 3 seconds after Start.
        InvokeRepeating("CheckContinousInternet",3f,3f);

        // Sets the VIP tier and related header visuals after a delay.
        StartCoroutine(Waiting());
    }

    public void CheckActiveTournament()
    {
        Debug.LogError (GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament+ " YES ENTRY");
        Debug.LogError(GameController.Controller().DataManager.GamePlayer.EnteredTournamentID+" YES ID");

        // A player already entered in a tournament fetches that tournament and their leaderboard
        // position; otherwise the currently active tournament is requested.
        if (GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament)
        {
            GamesparksManager.SparkManager().GetTournamentByID(GameController.Controller().DataManager.GamePlayer.EnteredTournamentID);
            GamesparksManager.SparkManager().GetPlayerLeaderboardPosition();
        }
        else
        {
            Debug.LogError ("ACIVE Called");
            GamesparksManager.SparkManager().GetActiveTournament();
        }
    }

    public void DeactivateBarrier()
    {
        barrierGo.SetActive(false);
    }

    public void DeactivateChestSlot()
    {
        inventoryController.DeactivateLowerHolder();
    }

    private IEnumerator HomeSceneItemExit()
    {
        yield return Waitings.WAIT_POINT_ONE;
        StartCoroutine(animController.AnimExit());
    }

    /// <summary>
    /// Waits until the previous tab's exit has set isDefaultState, so the home items do not enter
    /// while another panel is still leaving.
    /// </summary>
    private IEnumerator HomeSceneItemEntry()
    {
        while (isDefaultState == false)
        {
            yield return Waitings.END_OF_FRAME;
        }
        yield return Waitings.WAIT_POINT_ONE;
        StartCoroutine(animController.ItemEntry());
    }

    private IEnumerator SettingsPanelEntry()
    {
        while (isDefaultState == false)
        {
            yield return Waitings.END_OF_FRAME;
        }
        yield return Waitings.WAIT_POINT_ONE;
        settingPanelCnroller.ActivateSettingsPanel();
        inventoryController.DeactivateLowerHolder();
    }

    /// <summary>
    /// Hides the settings panel, then marks the default state after a further wait so waiting
    /// entries start only after it has gone.
    /// </summary>
    private IEnumerator SettingsPanelExit()
    {
        yield return Waitings.WAIT_POINT_ONE;
        settingPanelCnroller.DeactiveSettigsPanel();
        yield return Waitings.WAIT_POINT_FIVE;
        isDefaultState = true;
    }

    private IEnumerator LeaderBoardPanelEntry()
    {
        UnityEngine.Debug.Log(isDefaultState + " Test");
        while(isDefaultState == false)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return Waitings.WAIT_POINT_TWO;
    }
    private IEnumerator LeaderBoardPanelExit()
    {
        yield return Waitings.WAIT_POINT_ONE;
    }

    private IEnumerator SceneExit()
    {
        // Yielding on the started coroutine waits for the whole exit animation before changing
        // scene.
        yield return StartCoroutine(animController.AnimExit());
        controller.GoToTitleScene();
    }

    private IEnumerator GotoNextScene()
    {
        yield return StartCoroutine(animController.AnimExit());
        controller.GoToMainMenu();
    }

    private void PlayButtonPressed()
    {
        audioController.PlayCommonSound(CommonSounds.ButtonTap);
        // Daily login, game data and the central timer are saved before the scene changes.
        controller.DataManager.SaveDailyLogin();
        controller.DataManager.SaveData();
        CentralTimer.GetCentralTimer().SaveData();

        StartCoroutine(GotoNextScene());
    }

    /// <summary>
    /// Switches tabs. The parameter shadows the field, so this.homeSceneState is the current tab
    /// and homeSceneState is the requested one. Each branch runs only when the requested tab
    /// differs from the current one; choosing the same tab again still clears isDefaultState and
    /// refreshes the HUD buttons.
    /// </summary>
    public void ButtonClicked(HomeSceneButtonState homeSceneState)
    {
        isDefaultState = false;
        HUD.Controller().ActivatePechaButton();
        HUD.Controller().ActiveCoinButton();
        HUD.Controller().SetHomeSceneButtonState(homeSceneState);
        // Going home: the old tab exits, then HomeSceneItemEntry waits for isDefaultState before
        // replaying the item entry.
        if (homeSceneState == HomeSceneButtonState.HOME_STATE && this.homeSceneState != homeSceneState)
        {
            barrierGo.SetActive(true);
            CurrentStateExit();
            this.homeSceneState = homeSceneState;
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            ResetHomeButtonImage();
            home.SelectedState();
            inventoryController.ActivateLowerHolder();
            StartCoroutine(HomeSceneItemEntry());

        }
        else if (homeSceneState == HomeSceneButtonState.SETTINGS_STATE && this.homeSceneState != homeSceneState)
        {
            barrierGo.SetActive(true);
            CurrentStateExit();
            this.homeSceneState = homeSceneState;
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            ResetHomeButtonImage();
            settings.SelectedState();
            StartCoroutine(SettingsPanelEntry());
        }
        else if (homeSceneState == HomeSceneButtonState.SHOP_STATE && this.homeSceneState != homeSceneState)
        {
            barrierGo.SetActive(true);
            CurrentStateExit();
            this.homeSceneState = homeSceneState;
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            ResetHomeButtonImage();
            shopButton.SelectedState();
            shopHomeControllerNew.ActivateShopHome();
        }
        else if (homeSceneState == HomeSceneButtonState.LEADERBOARD_STATE && this.homeSceneState != homeSceneState)
        {
            barrierGo.SetActive(true);
            CurrentStateExit();
            this.homeSceneState = homeSceneState;
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            ResetHomeButtonImage();
            inventoryButton.SelectedState();
            StartCoroutine(LeaderBoardPanelEntry());
        }
        else if (homeSceneState == HomeSceneButtonState.INVENTORY_STATE && this.homeSceneState != homeSceneState)
        {
            barrierGo.SetActive(true);
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            ResetHomeButtonImage();
            inventoryButton.SelectedState();
            StartCoroutine(InventoryEntry(homeSceneState));
        }
        else if(homeSceneState == HomeSceneButtonState.LEAGUE_STATE && this.homeSceneState != homeSceneState)
        {
            barrierGo.SetActive(true);
            this.homeSceneState = homeSceneState;
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            velrolorShopController.ActivateVelrolorShop();
        }
    }

    private IEnumerator LeagueHomeEntry()
    {
        while (isDefaultState == false)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return Waitings.WAIT_POINT_TWO;
        leagueController.ActivateLeagueHome();
    }
    /// <summary>
    /// Coming from settings, for example, it first runs SettingsPanelExit and waits. Then it opens
    /// the inventory and replays the chest slot entry, because SettingsPanelEntry had hidden the
    /// lower holder. Only then is the current tab set to inventory.
    /// </summary>
    private IEnumerator InventoryEntry(HomeSceneButtonState homeSceneButtonState)
    {
        feedbackController.FeedbackButtonDactive();
        if (homeSceneState == HomeSceneButtonState.SETTINGS_STATE)
        {
            StartCoroutine(SettingsPanelExit());
            yield return Waitings.WAIT_POINT_SEVEN;
        }
        yield return new WaitForEndOfFrame();
        inventoryController.ActivateInventory();
        if (homeSceneState == HomeSceneButtonState.SETTINGS_STATE)
        {
            animController.ChestSlotEntry();
        }
        homeSceneState = homeSceneButtonState;
    }

    /// <summary>
    /// Starts the exit for whichever tab is current. An inventory or league tab matches no branch
    /// here, so nothing sets isDefaultState on that path.
    /// </summary>
    private void CurrentStateExit()
    {
        if (!GameController.Controller().DataManager.IsCustomizationScene)
        {
            if (homeSceneState == HomeSceneButtonState.HOME_STATE)
            {
                StartCoroutine(HomeSceneItemExit());
            }
            else if (homeSceneState == HomeSceneButtonState.SETTINGS_STATE)
            {
                StartCoroutine(SettingsPanelExit());
            }
            else if (homeSceneState == HomeSceneButtonState.SHOP_STATE)
            {
                shopHomeControllerNew.ShopHomeExit();
            }
            else if (homeSceneState == HomeSceneButtonState.LEADERBOARD_STATE)
            {
                StartCoroutine(LeaderBoardPanelExit());
            }
        }
        else
        {
            // In the customization flow no home items have entered yet, so the default state is
            // set directly instead of waiting for an exit animation.
            isDefaultState = true;
        }
    }

    private void ResetHomeButtonImage()
    {
        home.NormalState();
        settings.NormalState();
        shopButton.NormalState();
        inventoryButton.NormalState();
    }

    private void CheckContinousInternet()
    {
        InternetNetwork.Controller().ContinousCheckForInternet();
        if (!InternetNetwork.Controller().IsInternetAvailable())
        {
            UniversalPopUp.Controller().ActivateInternetPanel();
        }
        else
        {
            UniversalPopUp.Controller().DeactivateInternetPanel();
        }
    }

    public void HudBackPressed()
    {
    }

    /// <summary>
    /// The first press shows a toast and opens a window that ApplicationQuitRoutine closes after
    /// its wait. A second press inside that window quits the application.
    /// </summary>
    public void BackPressed()
    {
        if (!quitEnabled)
        {
            ToastMessageScript.Controller().showToastOnUiThread("Press Back Again to quit Application.");
            quitEnabled = true;
            StartCoroutine(ApplicationQuitRoutine());
        }
        else
        {
            Application.Quit();
        }
    }
    
    private IEnumerator ApplicationQuitRoutine()
    {
        yield return Waitings.WAIT_FOUR;
        quitEnabled = false;
    }

    public void LowerItemEntry()
    {
        animController.LowerPanelEntry();
    }

    public void LowerItemExit()
    {
        animController.LowerPanelExit();
    }

    /// <summary>
    /// ButtonClicked leaves the inventory tab, which CurrentStateExit has no exit for. Setting
    /// isDefaultState to true right after lets HomeSceneItemEntry proceed instead of waiting on the
    /// flag.
    /// </summary>
    public void ResetInventoryButton()
    {
        UnityEngine.Debug.LogError("BAl");
        inventoryButton.NormalState();
        ButtonClicked(HomeSceneButtonState.HOME_STATE);
        isDefaultState = true;
        feedbackController.FeedbackButtonActive();
    }

    public void InventoryOpen()
    {
        ButtonClicked(HomeSceneButtonState.INVENTORY_STATE);
    }

    private void GenerateLeague()
    {
        if (GameController.Controller().DataManager.GamePlayer.League.IsLeagueDataInitializedForPlayer)
        {
            GamesparksManager.SparkManager().GetLeaguePlayersData();
        }
        else
        {
            GamesparksManager.SparkManager().GenerateLeaguePlayers();
            StartCoroutine(Waiting());
        }
    }

    /// <summary>
    /// The VIP tier is chosen in priority order: an active subscription gives ELITE even for a
    /// registered player, registration alone gives PRO, and otherwise NORMAL. Badge, tier name and
    /// banner are then drawn from that tier.
    /// </summary>
    private IEnumerator Waiting()
    {
        yield return Waitings.WAIT_TWO;
        if (VelrolorAPIController.Contoller().IsAlreadySubscribed)
        {
            GameController.Controller().vipState = VIPState.ELITE;
        }
        else if (GameController.Controller().DataManager.GamePlayer.IsRegistered)
        {
            GameController.Controller().vipState = VIPState.PRO;
        }
        else
        {
            GameController.Controller().vipState = VIPState.NORMAL;
        }
        leagueBadge.sprite = SpriteManager.Controller().GetUserBadge(GameController.Controller().vipState);
        leagueName.text = GameController.Controller().DataManager.GetUserName(GameController.Controller().vipState);
        leagueBanner.sprite = SpriteManager.Controller().GetUserBanner(GameController.Controller().vipState);
        GameController.Controller().DataManager.SetUserBasicInfo();
        yield return new WaitForEndOfFrame();
        // The data report is sent one frame after SetUserBasicInfo is called.
        GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);
        
    }

    public void SetHomeSceneCurrentState(HomeSceneButtonState homeSceneState)
    {
    }

    public void WinnerChestGainPopup()
    {
        chestContoller.ActivateWinnerChest();
    }

    /// <summary>
    /// Returns to the home state directly, without ButtonClicked, so no exit or entry animation
    /// plays, and lowers the barrier raised when the shop opened.
    /// </summary>
    public void ResetVelrolorShopButton()
    {
        leagueButton.NormalState();
        DeactivateBarrier();
        homeSceneState = HomeSceneButtonState.HOME_STATE;
    }
}
