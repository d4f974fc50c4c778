/*
 * Holds the game's client-side state objects and saves each one to its own binary file under
 * Application.persistentDataPath. Awake only checks whether the player file exists. Start then
 * builds fresh default instances, lookup tables and this session's data report, and a later
 * LoadData call replaces those instances with whatever files are present, so LoadData must run
 * after Start. SaveData writes most of the same set back, and separate methods send the player
 * snapshot and the usage report to the server through GamesparksManager. It also turns leaderboard
 * positions into tournament rewards and keeps capped, oldest-first history lists in the report.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Firebase.Database;
using UnityEngine;
using GoliTournament;

/// <summary>
/// Because this is a MonoBehaviour, Unity calls Awake and Start, and the state objects below are
/// built there rather than in field initializers.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Each name starts with a slash because it is appended straight onto
    /// Application.persistentDataPath, which has no trailing separator. Each file holds one
    /// serialized object.
    /// </summary>
    const string gamePlayerDat = "/gamePlayer.dat";
    const string dailyLoginSaveData = "/dailyLogin.dat";
    const string chestSaveDat = "/saveChest.dat";
    const string chestInventoryDat = "/chestInventory.dat";
    const string eventManagerDat = "/eventManager.dat";
    const string questManagerDat = "/questManager.dat";
    const string miscGameDat = "/miscGameData.dat";
    const string userHistoryDat = "/userHistory.dat";

    /// <summary>
    /// A public field assigned from outside this class; SelectBot draws from its botPlayerList.
    /// </summary>
    public BotPlayerData botPlayerData;
    /// <summary>
    /// Stays null until SelectBot runs, and GetRandomBot returns it as is.
    /// </summary>
    private BotPlayer selectedBot;

    /// <summary>
    /// Set through the Tournament property; CalculatePlayerReward reads its reward bands.
    /// </summary>
    private GoliTournament.Tournament tournament;
    private GamePlayer gamePlayer;
    /// <summary>
    /// True when the player file existed at Awake. SaveData does not update it.
    /// </summary>
    public bool dataSaved;

    private Leaderboard leaderBoard;
    private FBGameData fbGameData;
    private GameLocation gameLocation;
    private DailyRewardTemp dailyReward;
    private FragmentCurrencyData fragmentCurrency;
    private ChestFactory chestFactory;
    private ShopDataFactory shopDataFactory;
    private GlobalChatMessage globalChatMessage;
    private ChestSaveData chestSaveData;
    private ChestInventory chestInventory;
    private EventManager eventManager;
    private QuestCollection questCollection;
    private NotificationDictionary notificationDictionary;
    private PrivateChat privateChat;
    private Dictionary<LeagueLevel, string> leagueNameList;
    private Dictionary<VIPState, string> vipNameList;
    private Dictionary<int, string> areaCodeList;
    private DataReport dataReport;
    private LeagueData leagueData;
    private bool isCustomizationScene;
    private MiscGameData miscGameData;

    public QuestData questDataEasy;
    public QuestData questDataMedium;
    public QuestData questDataHard;

    /// <summary>
    /// The player's rank as a percentage of the field, written by CalculatePlayerPosition and read
    /// by CalculatePlayerReward. It is at least 1, and at most 100 when the position does not
    /// exceed the player total.
    /// </summary>
    private int playerPercentagePosition;
    private Dictionary<IAPPurchaseItems, string> iapPurchaseItemList;
    private GameServerMiscData gameServerMiscData;
    /// <summary>
    /// The current session's entry, created once in Start and appended to the report by
    /// AddSessionToList.
    /// </summary>
    private VisitingTime visitingTime;

    public GameServerMiscData GameServerMiscData
    {
        get { return gameServerMiscData; }
        set { gameServerMiscData = value; }
    }

    public int PlayerPercentagePosition
    {
        get { return playerPercentagePosition; }
        set { playerPercentagePosition = value; }
    }

    public QuestCollection QuestCollection
    {
        get { return questCollection; }
    }

    public MiscGameData GetMiscGameData
    {
        get { return miscGameData; }
    }

    public Tournament Tournament
    {
        get { return tournament; }
        set { tournament = value; }
    }

    public ChestInventory ChestInventory { get { return chestInventory; } }

    public GlobalChatMessage GlobalChatMessage { get { return globalChatMessage; } }

    public ShopDataFactory ShopDataFactory { get { return shopDataFactory; } }

    public ChestFactory ChestFactory { get { return chestFactory; } }

    /// <summary>
    /// Only the game player file decides whether saved data exists; the other files are not
    /// checked.
    /// </summary>
    private bool IsDataAvailable()
    {
        if (File.Exists(Application.persistentDataPath + gamePlayerDat))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unity runs every Awake before any Start, so other components can read dataSaved in their own
    /// Start.
    /// </summary>
    void Awake()
    {
        if (IsDataAvailable() == true)
        {
            dataSaved = true;
        }
        else
        {
            dataSaved = false;
        }
    }

    /// <summary>
    /// Builds a default instance for every state object, and LoadData later replaces the ones that
    /// have files. dataReport is created before DeviceInfo, UserVisitingTime and InititateList
    /// because DeviceInfo and InititateList write into it. gamePlayer, tournament, fragmentCurrency
    /// and shopDataFactory are not created here and stay null until InitGamePlayer or
    /// LoadGamePlayer, their setters, or CreateShopData assign them.
    /// </summary>
    void Start()
    {
        iapPurchaseItemList = new Dictionary<IAPPurchaseItems, string>();
        InitiateItemList();
        questCollection = new QuestCollection();
        // Draws the first daily quests from the three difficulty pools. LoadData may swap in a
        // saved collection and draw again if the saved day is not today.
        questCollection.PopulateDailyQuests(questDataEasy, questDataMedium, questDataHard);
        eventManager = new EventManager();

        leaderBoard = new Leaderboard();
        fbGameData = new FBGameData();
        gameLocation = new GameLocation();
        dailyReward = new DailyRewardTemp();
        chestFactory = new ChestFactory();
        globalChatMessage = new GlobalChatMessage();
        chestSaveData = new ChestSaveData();
        chestInventory = new ChestInventory();
        notificationDictionary = new NotificationDictionary();
        privateChat = new PrivateChat();
        GenerateLeagueName();
        GenerateVIPName();
        GenerateAreaCode();
        leagueData = new LeagueData();
        miscGameData = new MiscGameData();
        dataReport = new DataReport();
        DeviceInfo();
        UserVisitingTime();
        InititateList();
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this must run only once per dictionary. Start
    /// creates the dictionary just before calling it.
    /// </summary>
    private void InitiateItemList()
    {
        iapPurchaseItemList.Add(IAPPurchaseItems.CHEST_UNLOCK, "Chest Unlocked");
        iapPurchaseItemList.Add(IAPPurchaseItems.COIN, "Coin");
        iapPurchaseItemList.Add(IAPPurchaseItems.VELROLOR_CHEST, "Velrolor Chest");
        iapPurchaseItemList.Add(IAPPurchaseItems.VELROLOR_DATA, "Internet Data");
        iapPurchaseItemList.Add(IAPPurchaseItems.VELROLOR_POINT, "Velrolor Point");
    }

    /// <summary>
    /// Throws KeyNotFoundException for an item not added in InitiateItemList, and
    /// NullReferenceException if called before Start has built the dictionary.
    /// </summary>
    public string GetIAPName(IAPPurchaseItems itemName)
    {
        return iapPurchaseItemList[itemName];
    }

    public EventManager EventManager { get { return eventManager; } }

    public LeagueData LeagueData { get { return leagueData; } }

    public void CreateShopData()
    {
        shopDataFactory = new ShopDataFactory();
    }

    public PrivateChat PrivateChat { get { return privateChat; } }

    public NotificationDictionary NotificationDictionary { get { return notificationDictionary; } }
    public GamePlayer GamePlayer { get { return gamePlayer; } set { gamePlayer = value; } }

    public Leaderboard LeaderBoard { get { return leaderBoard; } }



    public FBGameData FbGameData { get { return fbGameData; } }

    public GameLocation GameLocation { get { return gameLocation; } set { gameLocation = value; } }

    public DailyRewardTemp DailyReward { get { return dailyReward; } set { dailyReward = value; } }

    public FragmentCurrencyData FragmentCurrency { get { return fragmentCurrency; } set { fragmentCurrency = value; } }

    public ChestSaveData ChestSaveData { get { return chestSaveData; } set { chestSaveData = value; } }

    public bool IsCustomizationScene { get { return isCustomizationScene; } set { isCustomizationScene = value; } }

    public DataReport DataReport { get { return dataReport; } set { dataReport = value; } }

    /// <summary>
    /// Creates a new player and replaces any loaded one. Nothing reaches disk until SaveGamePlayer
    /// or SaveData runs.
    /// </summary>
    public void InitGamePlayer(string sparkId, string name, int avatarIndex)
    {
        Debug.Log(name);
        gamePlayer = new GamePlayer(sparkId, name, avatarIndex);
        Debug.Log(gamePlayer.Name);
    }

    /// <summary>
    /// Writes the player, daily login, central timer, events, misc data, quests and data report,
    /// then sets the PlayerPrefs key "Saved" to 1. Chest inventory and chest save data are not in
    /// this set; SaveChestInventory and SaveChestData write them. gamePlayer must be non-null,
    /// because SaveGamePlayer dereferences it.
    /// </summary>
    public void SaveData()
    {
        SaveGamePlayer();
        SaveDailyLogin();
        SaveCentralTimer();
        SaveEventManager();
        SaveMiscData();
        SaveQuestManager();
        SaveDataReport();
        PlayerPrefs.SetInt("Saved", 1);
    }

    /// <summary>
    /// Loads each file that exists; a missing file leaves the instance from Start in place. The
    /// quest and event files are loaded before the day check, so the check sees the saved quest day
    /// and resets the saved events.
    /// </summary>
    public void LoadData()
    {
        LoadGamePlayer();
        LoadDailyLogin();
        LoadCentralTimer();
        LoadChestInventory();
        LoadEventManager();
        LoadMiscGameData();
        LoadQuestManager();
        LoadDataReport();

        // The static DateTime.Equals compares exact ticks against midnight today, so QuestDay
        // counts as today only when it carries a zero time of day. For example, a saved QuestDay
        // of yesterday fails the check, so new daily quests are drawn and events are reset. A
        // QuestDay of today keeps the saved quests.
        if (DateTime.Equals(questCollection.QuestDay, DateTime.Today) == false)
        {
            questCollection.PopulateDailyQuests(questDataEasy, questDataMedium, questDataHard);
            eventManager.ResetEvents();
        }
    }
    /// <summary>
    /// Refreshes the coin and point totals in the report before writing it, so that when a player
    /// exists the file matches the current inventory.
    /// </summary>
    public void SaveDataReport()
    {
        GatherUserEconomy();
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing file, so each save fully replaces the previous one.
        // The other Save methods follow the same pattern.
        FileStream file = File.Create(Application.persistentDataPath + userHistoryDat);
        bf.Serialize(file, dataReport);
        file.Close();
    }

    public void LoadDataReport()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // When the file is absent nothing changes, and the report built in Start stays, with its
        // device info and empty lists.
        if (File.Exists(Application.persistentDataPath + userHistoryDat))
        {
            FileStream file = File.Open(Application.persistentDataPath + userHistoryDat, FileMode.Open);
            dataReport = (DataReport)bf.Deserialize(file);
            file.Close();
        }
    }

    public void SaveMiscData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + miscGameDat);
        bf.Serialize(file, miscGameData);
        file.Close();
    }

    public void LoadMiscGameData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        if (File.Exists(Application.persistentDataPath + miscGameDat))
        {
            FileStream file = File.Open(Application.persistentDataPath + miscGameDat, FileMode.Open);
            miscGameData = (MiscGameData)bf.Deserialize(file);
            file.Close();
        }
    }

    /// <summary>
    /// SetUnlockedstage first copies the stage list from miscGameData into the player, so the saved
    /// player carries the latest unlocked stages. Both gamePlayer and miscGameData must be set.
    /// </summary>
    public void SaveGamePlayer()
    {
        SetUnlockedstage();
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + gamePlayerDat);
        bf.Serialize(file, gamePlayer);
        file.Close();
    }

    public void LoadGamePlayer()
    {
        BinaryFormatter bf = new BinaryFormatter();
        if (File.Exists(Application.persistentDataPath + gamePlayerDat))
        {
            FileStream file = File.Open(Application.persistentDataPath + gamePlayerDat, FileMode.Open);
            gamePlayer = (GamePlayer)bf.Deserialize(file);
            file.Close();
        }
    }

    /// <summary>
    /// Delegates to CentralTimer's own SaveData; none of this class's files are involved.
    /// </summary>
    public void SaveCentralTimer()
    {
        CentralTimer.GetCentralTimer().SaveData();
    }

    public void LoadCentralTimer()
    {
        CentralTimer.GetCentralTimer().LoadData();
    }

    public void SaveDailyLogin()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + dailyLoginSaveData);
        bf.Serialize(file, dailyReward);
        file.Close();
    }

    public void LoadDailyLogin()
    {
        BinaryFormatter bf = new BinaryFormatter();
        if (File.Exists(Application.persistentDataPath + dailyLoginSaveData))
        {
            FileStream file = File.Open(Application.persistentDataPath + dailyLoginSaveData, FileMode.Open);
            dailyReward = (DailyRewardTemp)bf.Deserialize(file);
            file.Close();
        }
    }

    public void SaveChestInventory()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + chestInventoryDat);
        bf.Serialize(file, chestInventory);
        file.Close();
    }

    /// <summary>
    /// LoadData calls this, but SaveData does not write the file; it is written only by
    /// SaveChestInventory.
    /// </summary>
    public void LoadChestInventory()
    {
        BinaryFormatter bf = new BinaryFormatter();
        if (File.Exists(Application.persistentDataPath + chestInventoryDat))
        {
            FileStream file = File.Open(Application.persistentDataPath + chestInventoryDat, FileMode.Open);
            chestInventory = (ChestInventory)bf.Deserialize(file);
            file.Close();
        }
    }

    public void SaveQuestManager()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + questManagerDat);
        bf.Serialize(file, questCollection);
        file.Close();
    }

    public void LoadQuestManager()
    {
        BinaryFormatter bf = new BinaryFormatter();
        if (File.Exists(Application.persistentDataPath + questManagerDat))
        {
            FileStream file = File.Open(Application.persistentDataPath + questManagerDat, FileMode.Open);
            questCollection = (QuestCollection)bf.Deserialize(file);
            file.Close();
        }
    }

    public void SaveEventManager()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + eventManagerDat);
        bf.Serialize(file, eventManager);
        file.Close();
    }

    public void LoadEventManager()
    {
        BinaryFormatter bf = new BinaryFormatter();
        if (File.Exists(Application.persistentDataPath + eventManagerDat))
        {
            FileStream file = File.Open(Application.persistentDataPath + eventManagerDat, FileMode.Open);
            eventManager = (EventManager)bf.Deserialize(file);
            file.Close();
        }
    }

    /// <summary>
    /// Neither SaveData nor LoadData calls this pair, so chest save data is stored and restored
    /// only when these methods are called directly.
    /// </summary>
    public void SaveChestData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + chestSaveDat);
        bf.Serialize(file, chestSaveData);
        file.Close();
    }

    public void LoadChestData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        if (File.Exists(Application.persistentDataPath + chestSaveDat))
        {
            FileStream file = File.Open(Application.persistentDataPath + chestSaveDat, FileMode.Open);
            chestSaveData = (ChestSaveData)bf.Deserialize(file);
            file.Close();
        }
    }

    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes the upper bound, so the index runs from
    /// 0 to Count - 1. An empty list makes the indexing throw.
    /// </summary>
    public void SelectBot()
    {
        selectedBot = botPlayerData.botPlayerList[UnityEngine.Random.Range(0, botPlayerData.botPlayerList.Count)];
    }

    /// <summary>
    /// Returns the bot picked by the last SelectBot call, or null if none was made. Repeated calls
    /// return the same bot.
    /// </summary>
    public BotPlayer GetRandomBot()
    {
        return selectedBot;
    }

    public void LoadLeaguePlayerData()
    {

    }

    /// <summary>
    /// Builds a server snapshot of the player from the GamesparksManager identity and the
    /// GamePlayer of the DataManager reached through GameController. It marks the player as online
    /// and in the lobby, then passes the snapshot to SaveGamePlayerData. Unlocked stages come from
    /// miscGameData rather than from the player object. A GamePlayer must already be loaded or
    /// initialised.
    /// </summary>
    public void ServerGamePlayerDataSave()
    {
        GamePlayerData gamePlayerData = new GamePlayerData();
        gamePlayerData._id = GamesparksManager.SparkManager().PlayerId();
        gamePlayerData.playerName = GamesparksManager.SparkManager().GetPlayerName();
        gamePlayerData.avatarIndex = GameController.Controller().DataManager.GamePlayer.AvatarIndex;
        gamePlayerData.isOnline = true;
        gamePlayerData.playerLobbyState = PlayerLobbyState.LOBBY;
        gamePlayerData.inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
        gamePlayerData.trophy = GameController.Controller().DataManager.GamePlayer.Trophy;
        gamePlayerData.winningStreak = GameController.Controller().DataManager.GamePlayer.WinningStreak;
        gamePlayerData.playerStats = GameController.Controller().DataManager.GamePlayer.PlayerStats;
        gamePlayerData.fragmentCurrencyData = GameController.Controller().DataManager.GamePlayer.FragmentCurrencyData;
        gamePlayerData.playerEquipedSetup = GameController.Controller().DataManager.GamePlayer.PlayerEquipedSetup;
        gamePlayerData.league = GameController.Controller().DataManager.GamePlayer.League;
        gamePlayerData.phoneNumber = GameController.Controller().DataManager.GamePlayer.PhoneNumber;
        gamePlayerData.isRegistered = GameController.Controller().DataManager.GamePlayer.IsRegistered;
        gamePlayerData.unlockedStageList = GameController.Controller().DataManager.miscGameData.UnlockedStageList();
        gamePlayerData.itemBoughtList = GameController.Controller().DataManager.GamePlayer.ItemBoughtList;

        GamesparksManager.SparkManager().SaveGamePlayerData(gamePlayerData);
    }

    /// <summary>
    /// Copies the server-held phone number, registration flag and unlocked stages into the local
    /// player and puts the same stage list into miscGameData. It then writes misc data to disk so
    /// the stage state survives a restart. GetGamePlayerData must already hold the fetched server
    /// data.
    /// </summary>
    public void SetServerDataToGame()
    {
        GameController.Controller().DataManager.GamePlayer.PhoneNumber = GamesparksManager.SparkManager().GetGamePlayerData.phoneNumber;
        GameController.Controller().DataManager.GamePlayer.IsRegistered = GamesparksManager.SparkManager().GetGamePlayerData.isRegistered;
        GameController.Controller().DataManager.GamePlayer.UnlockedStage = GamesparksManager.SparkManager().GetGamePlayerData.unlockedStageList;
        GameController.Controller().DataManager.miscGameData.SetStageDataFromServer(GamesparksManager.SparkManager().GetGamePlayerData.unlockedStageList);
        GameController.Controller().DataManager.SaveMiscData();
    }

    /// <summary>
    /// Gives each league level one display name. LeageName throws KeyNotFoundException for a level
    /// not listed here.
    /// </summary>
    private void GenerateLeagueName()
    {
        leagueNameList = new Dictionary<LeagueLevel, string>();
        leagueNameList.Add(LeagueLevel.BRONZE_LEAGUE, "Bronze League");
        leagueNameList.Add(LeagueLevel.DIAMOND_LEAGUE, "Diamond League");
        leagueNameList.Add(LeagueLevel.GOLD_LEAGUE, "Gold League");
        leagueNameList.Add(LeagueLevel.PLATINUM_LEAGUE, "Platinum League");
        leagueNameList.Add(LeagueLevel.SILVER_LEAGUE, "Silver League");
    }

    /// <summary>
    /// The keys run without gaps from 0 to 11, which GetRandomAreaName relies on to turn a random
    /// index into a valid key.
    /// </summary>
    private void GenerateAreaCode()
    {
        areaCodeList = new Dictionary<int, string>();
        areaCodeList.Add(0, "BASHUNDHARA");
        areaCodeList.Add(1, "GULSHAN");
        areaCodeList.Add(2, "MIRPUR");
        areaCodeList.Add(3, "OLDDHAKA");
        areaCodeList.Add(4, "MOTIJHEEL");
        areaCodeList.Add(5, "VINNOJOGOT");
        areaCodeList.Add(6, "RAJSHAHI UNIVERSITY");
        areaCodeList.Add(7, "TRAINING INSTITUTE");
        areaCodeList.Add(8, "AMJAD CLOCK");
        areaCodeList.Add(9, "KHULNA MUSEUM");
        areaCodeList.Add(10, "BARISHAL UNIVERSITY");
        areaCodeList.Add(11, "CHITAGONG PORT");
    }



    private void GenerateVIPName()
    {
        vipNameList = new Dictionary<VIPState, string>();
        vipNameList.Add(VIPState.NORMAL, "Normal User");
        vipNameList.Add(VIPState.PRO, "Pro User");
        vipNameList.Add(VIPState.ELITE, "Elite User");
    }

    /// <summary>
    /// Throws KeyNotFoundException for a VIP state not added in GenerateVIPName.
    /// </summary>
    public string GetUserName(VIPState vipState)
    {
        return vipNameList[vipState];
    }

    public string LeageName(LeagueLevel leagueLevel)
    {
        return leagueNameList[leagueLevel];
    }

    /// <summary>
    /// Random.Range(0, Count) yields 0 to 11 for the twelve entries, and each of those is a key.
    /// </summary>
    public string GetRandomAreaName()
    {
        return areaCodeList[UnityEngine.Random.Range(0, areaCodeList.Count)];
    }

    /// <summary>
    /// Boards with fewer than 100 players get 100 added to the total before dividing, which keeps
    /// small fields from producing large percentages. Integer division truncates, and a result of 0
    /// is raised to 1. For example, 40 players at position 3 gives 300 / 140 = 2, and 1000 players
    /// at position 4 gives 400 / 1000 = 0, which is raised to 1.
    /// </summary>
    public void CalculatePlayerPosition(int totalPlayers, int playerPosition)
    {
        if (totalPlayers < 100)
        {
            totalPlayers += 100;
        }

        playerPercentagePosition = (playerPosition * 100) / totalPlayers;
        if (playerPercentagePosition == 0)
        {
            playerPercentagePosition = 1;
        }
    }

    /// <summary>
    /// Checks every reward band and keeps the reward of any band whose inclusive
    /// lowRange..highRange contains playerPercentagePosition. The loop does not stop at a match, so
    /// with overlapping bands the last matching one wins, and with no match the default new Reward
    /// is returned. tournament must be set and CalculatePlayerPosition must have run. For example,
    /// position 7 with bands 1-10 and 11-50 returns the first band's reward.
    /// </summary>
    public Reward CalculatePlayerReward()
    {
        Reward reward = new Reward();
        Debug.LogError(tournament.tournamentRewardList.Count + " REARD LIST ");
        Debug.LogError(playerPercentagePosition);
        for (int i = 0; i < tournament.tournamentRewardList.Count; i++)
        {
            Debug.LogError(tournament.tournamentRewardList[i].percentageRatio.lowRange + "  _____ " + tournament.tournamentRewardList[i].percentageRatio.highRange);
            if (playerPercentagePosition >= tournament.tournamentRewardList[i].percentageRatio.lowRange && playerPercentagePosition <= tournament.tournamentRewardList[i].percentageRatio.highRange)
            {
                Debug.LogError(tournament.tournamentRewardList[i].percentageRatio.lowRange + "  _____ " + tournament.tournamentRewardList[i].percentageRatio.highRange);
                reward = tournament.tournamentRewardList[i].reward;
                Debug.LogError("IT CALLED NOWWWOWOW");
            }
        }
        return reward;
    }

    /// <summary>
    /// Looks for the current player's id in the top-ranked list and then in the around-player list,
    /// taking the score of the first match in each. A match in the second list overrides one from
    /// the first. Negative scores are clamped to 0, and 0 is returned when the player is in neither
    /// list. Both lists come from the DataManager reached through GameController.
    /// </summary>
    public int GetPlayerTournamentTrophy()
    {
        int rewardTrophy = 0;
        List<LeaderboardItem> topRankList = GameController.Controller().DataManager.leaderBoard.GetTopRankedLeaderboard();
        List<LeaderboardItem> aroundPlayerList = GameController.Controller().DataManager.leaderBoard.GetAroundPlayerList();

        for (int i = 0; i < topRankList.Count; i++)
        {
            if (topRankList[i].playerID == GamesparksManager.SparkManager().PlayerId())
            {
                Debug.LogError(rewardTrophy + " THis is bal");
                rewardTrophy = topRankList[i].score;
                if (rewardTrophy <= 0)
                {
                    rewardTrophy = 0;
                }
                Debug.LogError(rewardTrophy + " THis is bal");
                break;
            }
        }

        for (int i = 0; i < aroundPlayerList.Count; i++)
        {
            if (aroundPlayerList[i].playerID == GamesparksManager.SparkManager().PlayerId())
            {
                Debug.LogError(rewardTrophy + " THis is bal");
                rewardTrophy = aroundPlayerList[i].score;
                if (rewardTrophy <= 0)
                {
                    rewardTrophy = 0;
                }
                Debug.LogError(rewardTrophy + " THis is bal");
                break;
            }
        }

        Debug.LogError(rewardTrophy + " THis is bal");
        return rewardTrophy;
    }

    /// <summary>
    /// Replaces the player's stage list with the one kept in miscGameData, so on save miscGameData
    /// decides which stages are unlocked.
    /// </summary>
    private void SetUnlockedstage()
    {
        gamePlayer.UnlockedStage = miscGameData.UnlockedStageList();
    }

    /// <summary>
    /// Skipped while no player exists, which leaves the report's totals unchanged. Pechanium is
    /// stored as the report's velrolor point total.
    /// </summary>
    public void GatherUserEconomy()
    {
        if (gamePlayer != null)
        {
            dataReport.totalCoin = gamePlayer.Inventroy.Coin;
            dataReport.totalVelrolorPoint = gamePlayer.Inventroy.Pechanium;
        }
    }

    /// <summary>
    /// The id comes from PlayerId() and the other fields from the fetched server player data, so
    /// that data must be loaded first.
    /// </summary>
    public void SetUserBasicInfo()
    {
        dataReport._id = GamesparksManager.SparkManager().PlayerId();
        dataReport.playerName = GamesparksManager.SparkManager().GetGamePlayerData.playerName;
        dataReport.FB = GamesparksManager.SparkManager().GetGamePlayerData.FB;
        dataReport.phoneNumber = GamesparksManager.SparkManager().GetGamePlayerData.phoneNumber;
    }

    /// <summary>
    /// Writes into dataReport.userHandSetInfo, so it must run after Start has created dataReport.
    /// </summary>
    private void DeviceInfo()
    {
        dataReport.userHandSetInfo.deviceModel = SystemInfo.deviceModel;
        dataReport.userHandSetInfo.deviceModel = SystemInfo.deviceModel;
        dataReport.userHandSetInfo.operatingSystem = SystemInfo.operatingSystem;
    }

    /// <summary>
    /// Replaces any lists on the report with empty ones. A later LoadDataReport brings the saved
    /// lists back.
    /// </summary>
    private void InititateList()
    {
        dataReport.userVisitingTime = new List<VisitingTime>();
        dataReport.userSubscriptionHistory = new List<SubscriptionHistory>();
        dataReport.userIAPPurchaseHistory = new List<IAPPurchaseHistory>();
        dataReport.userRedeemHistory = new List<RedeemHistory>();
    }

    /// <summary>
    /// Records the session start in local time, formatted with the current culture's default
    /// DateTime string.
    /// </summary>
    private void UserVisitingTime()
    {
        visitingTime = new VisitingTime();
        visitingTime.sessionStartTime = DateTime.Now.ToString();
    }

    /// <summary>
    /// Completes the session entry, appends it to the capped history and saves the report locally.
    /// It then sends the report of the DataManager reached through GameController to the server
    /// with UserDataUpdate.
    /// </summary>
    public void SetSessionLength(float length)
    {
        visitingTime.sessionLength = length.ToString();
        AddSessionToList();
        SaveDataReport();
        GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);
    }

    /// <summary>
    /// Keeps at most 10 sessions: when the list is full, the oldest entry at index 0 is dropped
    /// before the new one is added. For example, with 10 entries the count goes 10 → 9 → 10 and the
    /// earliest session is gone.
    /// </summary>
    public void AddSessionToList()
    {
        if (dataReport.userVisitingTime.Count < 10)
        {
            dataReport.userVisitingTime.Add(visitingTime);
        }
        else
        {
            dataReport.userVisitingTime.RemoveAt(0);
            dataReport.userVisitingTime.Add(visitingTime);
        }
    }

    /// <summary>
    /// Same drop-oldest rule as AddSessionToList, with a cap of 20 entries. The log lines only
    /// trace the event and the count.
    /// </summary>
    public void AddSubscriptionHistory(SubscriptionHistory history)
    {
        Debug.LogError(history.subscriptionEvent);
        Debug.LogError(history.eventTime);
        if (dataReport.userSubscriptionHistory.Count < 20)
        {
            Debug.LogError("hi");
            dataReport.userSubscriptionHistory.Add(history);
            Debug.LogError(dataReport.userSubscriptionHistory.Count);
        }
        else
        {
            Debug.LogError("Oka");
            dataReport.userSubscriptionHistory.RemoveAt(0);
            dataReport.userSubscriptionHistory.Add(history);
        }
    }

    /// <summary>
    /// Keeps at most 20 purchases, dropping the oldest when full.
    /// </summary>
    public void AddIAPHistory(IAPPurchaseHistory history)
    {
        if (dataReport.userIAPPurchaseHistory.Count < 20)
        {
            dataReport.userIAPPurchaseHistory.Add(history);
        }
        else
        {
            dataReport.userIAPPurchaseHistory.RemoveAt(0);
            dataReport.userIAPPurchaseHistory.Add(history);
        }
    }

    /// <summary>
    /// Keeps at most 20 redemptions, dropping the oldest when full.
    /// </summary>
    public void AddRedeemHistory(RedeemHistory history)
    {
        if (dataReport.userRedeemHistory.Count < 20)
        {
            dataReport.userRedeemHistory.Add(history);
        }
        else
        {
            dataReport.userRedeemHistory.RemoveAt(0);
            dataReport.userRedeemHistory.Add(history);
        }
    }
}
