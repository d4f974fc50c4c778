/// <summary>
/// Holds the scene names passed to SceneManager.LoadScene, mostly by GameController's GoTo methods,
/// so each name must exactly match a scene in the build settings. Most are static readonly, but
/// SUBSCRIBE_SCENE, CREDIT_SCENE and USER_LOG are plain static fields that any code can reassign
/// before the next load. SINGLE_PLAYER and GAMEPLAYSINGLE hold different strings, and
/// GameController loads GAMEPLAYSINGLE for single play.
/// </summary>
public class Scenes
{

    public static readonly string MATCHMAKING = "MatchMaking";

    public static readonly string TITLE_SCENE = "TitleScene";
    public static readonly string MAIN_MENU = "MainMenu";
    public static readonly string PLAYER_CREATION = "PlayerCreationNew2";

    public static readonly string GAMEPLAY = "FieldSetUp";

    public static readonly string MAPSELECTION = "BangladeshMapSelection";
    public static readonly string MIRPUR = "FieldSetUpMirpu";
    public static readonly string MOTIJHIL = "FieldSetUpMoti"; 
    public static readonly string HOME_SCENE = "HomeScene";
    public static readonly string GAMEPLAYSINGLE = "FieldSetUpSinglePlayer"; 


    public static readonly string SPLASH_SCREEN = "SplashScreen";
    public static string SUBSCRIBE_SCENE = "SubscriptionScene";

    public static readonly string SOCIAL_SCENE = "GoliSocialScene";

    public static readonly string GAME_SHOP = "GameShop";
    public static readonly string MATCH_END = "MatchEndScene";

    public static readonly string SINGLE_PLAYER = "FieldSetUpSinglePlyer";

    public static readonly string TOURNAMENT_PLAY = "TournamentHomeGrand"; 

    public static readonly string CHAT_SCENE = "ChattingTest";
    public static readonly string LOADING = "LoadingScene";

    public static readonly string TOSS = "TossScene";

    public static readonly string TUTORIAL = "FieldSetUpTutorial";

    public static string CREDIT_SCENE = "CreditScene";

    public static string USER_LOG = "UserInfoScene";
}
