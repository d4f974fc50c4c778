/*
 * Declares the shared data shapes the game passes around: player profile and report records, shop,
 * quest, chat and leaderboard entries, fielding and ball configs, sound and UI state enums, and
 * contracts for audio, fielding, division, chest and Facebook helpers. None of these types hold
 * logic. Structs marked [System.Serializable] can be saved by Unity's serializer and shown in the
 * Inspector, while unmarked ones are skipped when nested as fields. Because they are structs,
 * assignment copies them, except for their list, array and Unity object references, which every
 * copy shares.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enum members without explicit values are numbered from 0 by position, so ARMOUR is 0 and BAT is
/// 4. Inserting or reordering members changes what any stored number means, and this holds for
/// every enum in this file.
/// </summary>
[System.Serializable]
public enum FragmentType
{
    ARMOUR,
    HAIR,
    DRESS,
    SHOE,
    BAT
}

/// <summary>
/// In a default GamePlayerData, unlockedStageList and itemBoughtList are null, so they must be
/// created before anything is added. Copying the struct copies the plain fields, but both copies
/// keep the same list objects, so adding to one copy's list shows up in the other.
/// </summary>
[System.Serializable]
public struct GamePlayerData
{
    public string _id;

    public int index;

    public string playerName;

    public int avatarIndex;

    public string FB;

    public bool isOnline;//if player is online and in game scene

    public PlayerLobbyState playerLobbyState;

    public Inventory inventory;
    public Trophy trophy;

    public WinningStreak winningStreak;

    public PlayerStats playerStats;

    public FragmentCurrencyData fragmentCurrencyData;

    public PlayerEquipedSetup playerEquipedSetup;

    public League league;

    public int MMR;

    public string phoneNumber;

    public bool isRegistered;

    public List<int> unlockedStageList;

    public List<SlotItemName> itemBoughtList;
}
[System.Serializable]
public struct HandsetInfo
{
    public string deviceName;
    public string deviceModel;
    public string operatingSystem;
}

[System.Serializable]
public struct VisitingTime
{
    public string sessionStartTime;
    public string sessionLength;
}

[System.Serializable]
public struct SubscriptionHistory
{
    public string eventTime;
    public SubscriptionEvent subscriptionEvent;
}

[System.Serializable]
public struct IAPPurchaseHistory
{
    public string eventTime;
    public float purchasePrice;
    public int purchaseAmount;
    public IAPPurchaseItems purchaseItem;
}

[System.Serializable]
public struct RedeemHistory
{
    public string eventTime;
    public float purchasePrice;
    public int purchaseAmount;
    public IAPPurchaseItems redeemItem;
}

/// <summary>
/// NONE is 0, so a SubscriptionHistory whose event was never set reads as NONE.
/// </summary>
[System.Serializable]
public enum SubscriptionEvent
{
    NONE,
    ACTIVATE,
    DEACTIVATE
}

/// <summary>
/// Declared internal, so it can be used only inside this assembly and cannot appear in the
/// signature of a public member.
/// </summary>
internal enum SubscriptionState
{
    NONE,
    INPUT_NUMBER,
    INPUT_OTP
}

/// <summary>
/// NONE is 0, so default IAPPurchaseHistory and RedeemHistory entries carry NONE. Both record types
/// use this same enum for their item.
/// </summary>
[System.Serializable]
public enum IAPPurchaseItems
{
    NONE,
    COIN,
    VELROLOR_POINT,
    VELROLOR_CHEST,
    CHEST_UNLOCK,
    VELROLOR_DATA
}
/// <summary>
/// All four history lists are null in a default report, and every copy of the report shares the
/// same list objects.
/// </summary>
[System.Serializable]
public struct DataReport
{
    public string _id;
    public string playerName;
    public string FB;
    public string phoneNumber;
    public int totalCoin;
    public int totalVelrolorPoint;
    public HandsetInfo userHandSetInfo;
    public List<VisitingTime> userVisitingTime;
    public List<SubscriptionHistory> userSubscriptionHistory;
    public List<IAPPurchaseHistory> userIAPPurchaseHistory;
    public List<RedeemHistory> userRedeemHistory;
}
[System.Serializable]
public struct StateOfStages
{
    public string stageName;
    public bool isLocked;
}
[System.Serializable]
public struct PushOTPResponse
{
    public AccessInfo accessInfo;
    public Data data;
}
[System.Serializable]
public struct SubscriptionStatus
{
    public string status;
}
[System.Serializable]
public struct SubscriptionDescription
{
    public string description;
}
/// <summary>
/// prefab and material are references, so copies point at the same assets. Because this is a
/// struct, writing list[i].isBought = true on a List&lt;ItemListData&gt; does not compile. Read the
/// entry, change the copy and assign it back.
/// </summary>
[System.Serializable]
public struct ItemListData
{
    public string name;
    public string itemID;
    public string buffDescription;
    public GameObject prefab;
    public Material material;
    public Vector2 textureOffset;
    public FragmentType fragmentType;
    public int valueCoin;
    public int valueFragment;
    public int tier;//based on quality 
    public bool isBought;
}
public enum ItemTier
{
    Tier1, // 1-1500
    Tier2, // 1500 - 2000
    Tier3, // 2000 - 2500
    Tier4, // 2500 - 3000
    Tier5
}

/// <summary>
/// Pairs a SlotItemName with its data so that a list of pairs can go through Unity's serializer,
/// which does not handle Dictionary. Nothing here stops two entries from having the same itemName.
/// </summary>
[System.Serializable]
public struct ItemListNameData
{
    public SlotItemName itemName;
    public ItemListData data;
}

[System.Serializable]
public struct Id
{
    public string type;
    public string value;
}

[System.Serializable]
public struct PrivateChatMessage
{
    public string userID;

    public string message;

    public bool isPlayer;
}


/// <summary>
/// Not marked [System.Serializable], so Unity's serializer skips fields of this type. The same is
/// true of the other unmarked structs here, such as VelrolorShopData, EndPanelInfo and FBUser.
/// </summary>
public struct LeaderboardItem
{
    public string userName;
    public int score;
    public int rank;
    public string playerID;
}
public struct VelrolorShopData
{
    public int cost;
    public Sprite itemImage;
    public string quantity;
    public string chargeID;
    public int intQuantity;
}
/// <summary>
/// Values rise from BRONZE_LEAGUE at 0 to DIAMOND_LEAGUE at 4, so comparing two levels with &lt; or
/// &gt; follows this declared order.
/// </summary>
[System.Serializable]
public enum LeagueLevel
{
    BRONZE_LEAGUE,
    SILVER_LEAGUE,
    GOLD_LEAGUE,
    PLATINUM_LEAGUE,
    DIAMOND_LEAGUE
}

public struct MinigameShotData
{
    public float achievedPower;

    public float achievedShotAngle;

    public float achievedAltitude;
}
[System.Serializable]
public struct QuestDef
{
    public string name;
    public string description;
    public int coinReward;
    public int velrolorReward;
    public CoreData.Event eventType;
    public int questAmount;
    public CoreData.QuestType questType; //DAILY/ STORY
    public QuestLevel questLevel; // Easy/ Medium / Hard
}
/// <summary>
/// EASY is 0 and HARD is 2, so a QuestDef whose questLevel was never set reads as EASY.
/// </summary>
[System.Serializable]
public enum QuestLevel
{
    EASY,
    MEDIUM,
    HARD
}
/// <summary>
/// NONE is last, at 3, so a HudState field that was never assigned holds COIN_STATE (0), not NONE.
/// </summary>
public enum HudState
{
    COIN_STATE,
    PECHANIUM_STATE,
    SOCIAL_STATE,
    NONE
}

public enum VIPState
{
    NONE,
    ELITE,
    PRO,
    NORMAL
}
/// <summary>
/// OFFER_STATE is 0, so an unassigned field of this type starts on the offer state, not on
/// HOME_STATE (2).
/// </summary>
public enum HomeSceneButtonState
{
    OFFER_STATE,
    SETTINGS_STATE,
    HOME_STATE,
    SHOP_STATE,
    LEADERBOARD_STATE,
    INVENTORY_STATE,
    LEAGUE_STATE
}
public enum MerchandiseSounds
{
    CollectResource,
    Boosting,
    BoostingSuccess,
    BoostingFailure,
    RouletteSelection,
    RoulettePrize
}
public enum HomeScreenSounds
{
    DailyQuest,
    DailyQuestComplete,
    FacilityAppear,
    UpgradeComplete,
    FacebookNotification
}

public enum PRSounds
{
    PRTap,
    PREndResult,
    PRRing,
    PRWheelSpin
}

public struct FBUser
{
    public string name;
    public bool isOnline;
    public string gsparksID;
    public string fbID;
}
public struct TempUser
{
    public string fbID;
    public string name;
}
public struct EndPanelInfo
{
    public bool playerWon;
    public int playerRuns;
    public int playerWickets;
    public int opponentsRuns;
    public int coinsEarned;
    public bool isDrawnMatch;
    public int[] runPerBall;
    public int[] opponentRunPerBall;
    public int wicketBot;
}

/// <summary>
/// The group comments only label ranges, and numbering still runs on through them. CROWD is 0,
/// OUT_EFFECT is 11, DELIVERY is 17, BOWLED_OUT is 19 and SLINGRELEASE is 38, so inserting one
/// member shifts every value after it.
/// </summary>
public enum MinigameSounds
{
    CROWD,
    CROWD2,
    CELEBRATION,
    PLAYEROUT,
    INNINGS_BREAK,
    HIT1,
    HIT2,
    HIT_PERFECT,
    RUN_COUNTER,
    FOUR_EFFECT,
    SIX_EFFECT,

    //Shared SFX
    OUT_EFFECT,
    RUNS,
    GOOD_SHOT,
    BOUNDARY,
    OUT_CROWD,
    EXPLOSION,

    //Bowling SFX
    DELIVERY,
    WHOOSH,

    //Batting SFX
    BOWLED_OUT,
    CATCH_OUT,
    CATCH_MISS,
    AWW,
    SUPERBALL1,
    SUPERBALL2,
    SUPERBALL3,
    SUPERSHOT,
    BALL1,
    BALL2,
    BALL3,
    FOOTSTEP,
    BATSMANFOOTSTEP,
    BATSMANPAD,
    LBWAPPEAL,
    HEARTBIT,
    NPCOLDMAN,
    NPCOLDWOMAN,
    SLINGPULL,
    SLINGRELEASE
}

/// <summary>
/// One contract covers common sounds, minigame sounds, commentary, obstacle hits, backgrounds and
/// switches. Sound and music are separate switches, each with its own TurnOff/TurnOn pair and its
/// own IsSoundOn or IsMusicOn query. The batting and sling methods both take MinigameSounds.
/// </summary>
public interface IAudioController
{
    void PlayCommonSound(CommonSounds sound);

    //Batting Sound
    void PlayMinigameSounds(MinigameSounds soundName);

    //Bowling Sound
    void PlaySlingSounds(MinigameSounds soundName);

    //Comments
    void PlayFourCommentary();

    void PlaySixCommentary();

    void PlayThreeCommentary();

    void PlayTwoCommentary();

    void PlayOneCommentary();

    void PlayZeroCommentary();

    void PlaySixPlusCommentary();

    void PlayFiftyCommentary();

    void PlayHundredCommentary();

    void PlayObjectHitCommentary();

    void PlayHattrickCommentary();

    void PlaySituationalCommentary();

    //OBSTACLE
    void PlayBallHitWall();

    void PlayBallHitChicken();

    void PlayBallHitDog();

    void PlayBallHitGlass();

    void PlayBallHitStamps(int stump);

    void PlayBallHitTree();

    void PlayBallHitElephant();

    //Environment Sound
    void PlayRegularBackground();

    void PlayPRBackground();

    void PlayMinigameBackground();

    void PlayMinigameAmbience();

    void PlayMinigameFielderChatter(bool playerOut);

    //Turn OFF ON SOUNDS
    void TurnOffMusic();

    void TurnOnMusic();

    void TurnOffSound();

    void TurnOnSound();

    bool IsSoundOn();
    //check if sound is on

    bool IsMusicOn();
    // check if music is on

    // SetMinigameSound
    void SetMinigameSounds();

    void StopMinigameSounds();

    //UIButtonClicked Sounds (Might be changed for each UI Page)
    void PlayTurnPanelSounds();
}

/// <summary>
/// OFFLINE is 0, so a GamePlayerData whose playerLobbyState was never set reads as OFFLINE.
/// </summary>
[System.Serializable]
public enum PlayerLobbyState
{
    OFFLINE,
    LOBBY,
    PLAYING
}

public enum TextEffectType
{
    INCREASE, DECREASE
}

public struct MeterConfig
{
    public BowlingMeterSpeed meterSpeeds;
    public BowlingMeterGreenZone greenZones;
}

public interface IDivisionManager
{
    void Reset();
    void SetArea(string areaCode);
    void SetAreaText(string areaCode);
    void SetAnim(string areaCode);
}

/// <summary>
/// GetFieldSetup takes a FieldSetupInput and returns FieldSetupOutput. The three preset methods
/// each pick a setup by int index and return positions as Vector2 arrays.
/// </summary>
public interface IFieldSetup
{
    FieldSetupOutput GetFieldSetup(FieldSetupInput fieldingConfig);

    Vector2[] GetAggresiveSetup(int index);
    Vector2[] GetDefensiveSetup(int index);
    Vector2[] GetNormalSetup(int index);
    Vector2[] FindingGapRegions(Vector2[] coordinate);
}

/// <summary>
/// HIGH is 0, so an unset PercentageType reads as HIGH, not LOW.
/// </summary>
[System.Serializable]
public enum PercentageType
{
    HIGH,
    MEDIUM,
    LOW
}

public struct FieldingRange
{
    public float minAngle, maxAngle;
}

public struct FieldSetupInput
{
    public bool isPowerPlay;
    public bool isAggressive;
    public int shotAngles;
    public bool isPacer;
}

/// <summary>
/// Both arrays are null in a default output, and copies of the output share the same arrays.
/// </summary>
public struct FieldSetupOutput
{
    public Vector2[] fielderPositions;
    public Vector2[] gapRegions;
}

internal struct FielderLocation
{
    public Vector2 fielderPosition;
    public float angleFromBatsman;
}

/// <summary>
/// Values run from WicketKeeper at 0 in declaration order, with nothing grouping them. Any position
/// stored as a number depends on this exact order.
/// </summary>
public enum PositionEnum
{
    WicketKeeper,
    Slip1,
    Slip2,
    Slip3,
    Slip4,
    Slip5,
    Slip6,
    Slip7,
    Slip8,
    Slip9,
    Sillypoint,
    SillyMidOff,
    CoverShort,
    MidOffShort,
    MidWicketShort,
    MidOnShort,
    SillyMidOn,
    ShortLeg,
    LegSlip,
    FlySlip,
    Gully,
    Point,
    PointBackward,
    PointForward,
    Cover,
    CoverPoint,
    ExtraCover,
    MidOff,
    MidOffDeep,
    MidOn,
    MidOnDeep,
    MidWicket,
    SquareLeg,
    SquareLegForward,
    SquareLegBackward,
    LegGully,
    ShortLegBackward,
    LongStop,
    ThirdMan,
    ThirdManShort,
    ThirdManFine,
    ThirdManDeep,
    ThirdManSquare,
    PointDeepBackward,
    PointDeep,
    PointDeepCover,
    CoverDeep,
    CoverDeepExtraCover,
    LongOff,
    LongOffWide,
    LongOffStraight,
    StraightHit,
    LongOn,
    LongOnStraight,
    LongOnWide,
    MidWicketDeep,
    MidWicketForward,
    SquareLegDeep,
    SquareLegDeepForward,
    SquareLegDeepBackWard,
    FineLeg,
    FineLegShort,
    FineLegDeep,
    FineLegStraight,
    FineLegLong,
    FineLegSquare
}

/// <summary>
/// playerTransform is a reference and is null in a default config, so it must be set before the
/// config is used.
/// </summary>
public struct RotateAroundConfig
{
    public Transform playerTransform;
    public float radius;
    public float angularSpeed;
    public float initialAngle;
    public Vector3 offset;
    public Vector3 positionOffset;
    public float moveSpeed;
    public float yVelocity;
}
/// <summary>
/// Embeds a whole GamePlayerData by value, so each message carries its own copy of the sender's
/// plain fields. The nested lists are still shared with the source data.
/// </summary>
[System.Serializable]
public struct GlobalChat
{
    public string message;
    public GamePlayerData playerData;
}

/// <summary>
/// LEFT_HAND is 0, so an unassigned InteractionType reads as LEFT_HAND, not BOTH.
/// </summary>
public enum InteractionType
{
    LEFT_HAND, RIGHT_HAND, BOTH
};


public struct UserBallPhysicalValues
{
    public float speedInKm, swingInDegree;
}

public struct UserBallRating
{
    public float maxSpeed, minSpeed;
    public float maxSwing, minSwing;
}

[System.Serializable]
public struct ShotRef
{
    public ShotTypes shotType;
    public Vector3 refPosition;
    public float hitNormalizedTime;
}

public struct NearestBatsman
{
    public float distanceFromStamp;
    public bool isNonstriker;
}

/// <summary>
/// NONE is 0, so a PhaseThreeOutput or PresentationPhaseInput whose wicketType was never set
/// reports no wicket.
/// </summary>
public enum WicketType
{
    NONE, BOWLED, CAUGHT, CAUGHT_BOWLED, RUN_OUT, LBW
}

[System.Serializable]
public struct GameServerMiscData
{
    public string _id;
    public GrandTournamentData grandTournamentData;
}

[System.Serializable]
public struct GrandTournamentData
{
    public bool isGrandTournamentOn;
    public bool isBrandPromotionGoing;
    public string name;
    public string description;
}

[System.Serializable]
public struct RunReward
{
    public int coinAmount;
    public FragmentBase normalFragment;
    public FragmentBase specialEventFragment;
}

/// <summary>
/// key, chestBase and chestSlotState are saved together, so a restored entry gets back its key
/// along with its chest and slot state.
/// </summary>
[System.Serializable]
public struct SaveChest
{
    [SerializeField]
    public int key;
    [SerializeField]
    public ChestBase chestBase;
    [SerializeField]
    public ChestSlotState chestSlotState;
}

public interface IChestCalculation
{
    bool PechaniumDecision();
    int PechaniumValueCalculation();
}

public interface IChestExploison
{
    void Finish();
}

public interface IFacebook
{
    void InitializeFacebook();
    string GetFBProfileName();
    Sprite GetGamePlayerFBProfilePicture();
}

public interface IShadowUser
{
    void EnterButtonClicked();
}

namespace AnimationOrTween
{
    /// <summary>
    /// The explicit values -1, 0 and 1 let a direction be cast to int and used as a sign, and
    /// Toggle (0) is the default. DisableCondition uses the same signs, so DisableAfterReverse
    /// matches Reverse and DisableAfterForward matches Forward.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }

    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
        IgnoreDisabledState
    }

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse
    }
}
