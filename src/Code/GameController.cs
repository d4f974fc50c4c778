/*
 * Keeps one game-wide object that lives across scenes and holds match flags, the network and data
 * components, and scene navigation. Awake registers the first instance as the static controller
 * and caches components found on the same GameObject. Start keeps the object across scene loads,
 * keeps the screen awake and opens the splash scene. The GoTo methods load scenes by the names in
 * Scenes. Pause and focus callbacks report lobby status and session data to the GameSparks
 * manager, and in a PVP match against a human they time the player's absence to set the
 * disconnected flag.
 */
using System.Collections;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake; Controller() returns that instance even if more GameControllers
    /// are created later.
    /// </summary>
    private static GameController controller;
    private EndPanelInfo endPanelInfo;

    [HideInInspector]
    public int WINNING_TROPHY_AMOUNT = 5;
    [HideInInspector]
    public int LOSING_TROPHY_AMOUNT = 3;

    private bool isPVP;
    [SerializeField]
    public bool isSpecialShotAvailable;
    private bool isBotMatch;

    public int tutorialWicketTaken;

    private bool isPaused;

    public VIPState vipState;
    private bool isTournamentMatch;

    private int runStackNumber = 3;

    public VIPState GetVipState
    {
        get
        {
            return this.vipState;
        }

        set
        {
            this.vipState = value;
        }
    }

    public int GetTutorialWicketTaken
    {
        get
        {
            return this.tutorialWicketTaken;
        }

        set
        {
            this.tutorialWicketTaken = value;
        }
    }

    public bool IsTournamentMatch
    {
        get { return this.isTournamentMatch; }
        set { this.isTournamentMatch = value; }
    }
    public bool IsBotMatch
    {
        get { return this.isBotMatch; }
        set { this.isBotMatch = value; }
    }
    public bool IsPVP
    {
        get { return this.isPVP; }
        set { this.isPVP = value; }
    }

    public int RunStackNumber
    {
        get
        {
            return this.runStackNumber;
        }

        set
        {
            this.runStackNumber = value;
        }
    }

    public bool IsSpecialShotAvailable
    {
        get
        {
            return this.isSpecialShotAvailable;
        }

        set
        {
            this.isSpecialShotAvailable = value;
        }
    }
    private IGutibajiNetwork networkController;
    private DataManager dataManager;
    private GamesparkEventManager gamesparkEventManager;

    public DataManager DataManager
    {
        get
        {
            return this.dataManager;
        }
    }

    void Awake()
    {
        // A later instance still caches its own components but does not replace the registered
        // controller.
        if (controller == null)
        {
            controller = this;
        }

        // Both lookups search only this GameObject, so the network and data components must sit
        // beside the controller; if they are missing, the fields stay null.
        this.networkController = gameObject.GetComponent<IGutibajiNetwork>();
        this.dataManager = gameObject.GetComponent<DataManager>();

        this.gamesparkEventManager = new GamesparkEventManager();
    }

    // Use this for initialization
    void Start()
    {
        this.vipState = VIPState.NORMAL;
        // Persisting the object keeps the cached components and match flags across every
        // SceneManager.LoadScene call below.
        DontDestroyOnLoad(this.gameObject);
        Waitings waitings = new Waitings();
        // NeverSleep stops the device from dimming or locking the screen while the app runs.
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
        this.GoToSplashScreen();
    }

    public void GotoCreditScene()
    {
        SceneManager.LoadScene(Scenes.CREDIT_SCENE);
    }

    /// <summary>
    /// Looks the component up on every call, unlike the DataManager property, which returns the
    /// value cached in Awake.
    /// </summary>
    public DataManager GetDataManager()
    {
        return gameObject.GetComponent<DataManager>();
    }

    public static GameController Controller()
    {
        return controller;
    }

    public void GoToSplashScreen()
    {
        SceneManager.LoadScene(Scenes.SPLASH_SCREEN);
    }
    public void GoToMatchMakingScene()
    {
        SceneManager.LoadScene(Scenes.MATCHMAKING);
    }
    public void GoToTitleScene()
    {
        SceneManager.LoadScene(Scenes.TITLE_SCENE);
    }

    public void GoToHomeScene()
    {
        SceneManager.LoadScene(Scenes.HOME_SCENE);
    }
    public void GoToSubscribeScene()
    {
        SceneManager.LoadScene(Scenes.SUBSCRIBE_SCENE);
    }



    public void GoToPlayerCreation()
    {
        SceneManager.LoadScene(Scenes.PLAYER_CREATION);
    }
    public void GoToGamePlayScene()
    {
        SceneManager.LoadScene(Scenes.GAMEPLAY);
    }
    public void GoToMirpuScene()
    {
        SceneManager.LoadScene(Scenes.MIRPUR);
    }

    public void GoToMotijgilScene()
    {
        SceneManager.LoadScene(Scenes.MOTIJHIL);
    }
    public void GoToMapselection()
    {
        SceneManager.LoadScene(Scenes.MAPSELECTION);
    }
    public void GoToSinglePlayer()
    {

        SceneManager.LoadScene(Scenes.GAMEPLAYSINGLE);
    }
    public void GoToTournament()
    {
        SceneManager.LoadScene(Scenes.TOURNAMENT_PLAY);
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadScene(Scenes.MAIN_MENU);
    }
    public void GoToGoliSocialScene()
    {
        SceneManager.LoadScene(Scenes.SOCIAL_SCENE);
    }
    public void GoToGameShop()
    {
        SceneManager.LoadScene(Scenes.GAME_SHOP);
    }

    public void GoToMatchEndScene()
    {
        SceneManager.LoadScene(Scenes.MATCH_END);
    }
    public void GoToLoadingScene()
    {
        SceneManager.LoadScene(Scenes.LOADING);
    }
    public void GoToTossScene()
    {
        SceneManager.LoadScene(Scenes.TOSS);
    }
    public void GoToTutorialScene()
    {
        SceneManager.LoadScene(Scenes.TUTORIAL);
    }

    public IGutibajiNetwork NetworkController
    {
        get
        {
            return this.networkController;
        }
    }

    public void SetEndPanelInfo(EndPanelInfo info)
    {
        this.endPanelInfo = info;
    }

    public EndPanelInfo GetEndPanelInfo()
    {
        return endPanelInfo;
    }


    /// <summary>
    /// Helper Function for Chatting
    /// </summary>
    public void TempTournament()
    {
        // Marks the match as PVP and pins the location before loading the same scene name that
        // Scenes.CHAT_SCENE holds.
        this.isPVP = true;
        dataManager.GameLocation.CurrentSelectedLocation = "DHANMONDI";
        SceneManager.LoadScene("ChattingTest");
    }

    public GamesparkEventManager GamesparkEventManager
    {
        get
        {
            return this.gamesparkEventManager;
        }
    }

    public void GoToChattingScene()
    {
        SceneManager.LoadScene(Scenes.CHAT_SCENE);
    }
    public void GoToUserLogScene()
    {
        SceneManager.LoadScene(Scenes.USER_LOG);
    }

    /// <summary>
    /// Pausing reports the player as OFFLINE and resuming reports LOBBY, so isPaused mirrors the
    /// last callback.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        this.isPaused = pauseStatus;
        if (isPaused)
        {
            GamesparksManager.SparkManager().SendPlayerLobbyStatus(PlayerLobbyState.OFFLINE);
        }
        else
        {
            GamesparksManager.SparkManager().SendPlayerLobbyStatus(PlayerLobbyState.LOBBY);
        }
    }

    /// <summary>
    /// Returns true only for mobile carrier data; no connection and Wi-Fi/LAN both return false, so
    /// a device on Wi-Fi counts as not connected.
    /// </summary>
    public bool IsConnectedDataNetwork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            return true;
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            return false;
        else
            return false;
    }



    /// <summary>
    /// Shared by the focus callback and PlayerOutofFocusRoutine: isCount keeps the counting loop
    /// alive, counter holds the seconds counted so far, and isIAmDisconnected holds the result
    /// exposed through IsIAmDisconnected.
    /// </summary>
    private bool isCount;

    private int counter;

    private bool isIAmDisconnected;

    public bool IsIAmDisconnected
    {
        get
        {
            return isIAmDisconnected;
        }

        set
        {
            isIAmDisconnected = value;
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {


        if (!hasFocus)
        {
            // Measured from app launch, not from focus; for example, 300 seconds becomes a session
            // length of 5 minutes.
            float timeSinceStartup = Time.realtimeSinceStartup;

            float currentSessionLength = timeSinceStartup / 60f;
            dataManager.SetSessionLength(currentSessionLength);

            GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);


            GamesparksManager.SparkManager().WithdrawChallenge();
            GamesparksManager.SparkManager().DeleteIncompleteChallenge();

            Debug.LogError(isPVP);
            Debug.LogError(isBotMatch);
            // Only a PVP match against a human triggers the opponent notice and absence tracking;
            // bot matches stop after the data upload and challenge cleanup.
            if (isPVP && !isBotMatch)
            {
                GamesparksManager.SparkManager().SendPlayerOutOfFocusMessage(GamesparksManager.SparkManager().GetOpponentId(), "true");

                isCount = true;
                counter = 0;
                isIAmDisconnected = false;
                // Marks when focus was lost, so the refocus path can measure the gap.
                initialTime = Time.realtimeSinceStartup;
                // Started by name so that StopDisconnectionRoutine can stop it with the matching
                // string overload.
                StartCoroutine("PlayerOutofFocusRoutine");
            }
        }
        else
        if (isPVP && !isBotMatch)
        {
            GamesparksManager.SparkManager().SendPlayerOutOfFocusMessage(GamesparksManager.SparkManager().GetOpponentId(), "false");

            // Clearing isCount ends the counting loop started at focus loss at its next check and
            // sends the new run down the timestamp branch.
            isCount = false;

            lastTime = Time.realtimeSinceStartup;

            StartCoroutine("PlayerOutofFocusRoutine");
        }
    }

    float initialTime;
    float lastTime;
    float diff;

    /// <summary>
    /// Runs in one of two modes chosen by isCount: a timestamp comparison on refocus, or a
    /// one-second tick loop while focus is lost. Either mode sets isIAmDisconnected after more than
    /// 9 seconds away, and within this class only a new focus loss resets the flag.
    /// </summary>
    IEnumerator PlayerOutofFocusRoutine()
    {
        Debug.LogError(isCount);
        if (!isCount)
        {
            // Example: focus lost at 100.0 s and regained at 112.5 s gives a diff of 12.5, which
            // exceeds 9 and marks the player disconnected; 8 s away leaves the flag unchanged.
            diff = Mathf.Abs(lastTime - initialTime);
            if (diff > 9)
            {
                isIAmDisconnected = true;
                isCount = false;
                Debug.LogError(isIAmDisconnected + " AM I ");
            }

            
        }

        while (isCount)
        {
            // The counter rises before each wait, so it reaches 10 and trips the check after about
            // nine seconds of realtime waiting.
            counter++;

            Debug.LogError(counter);

            if (counter > 9)
            {
                isIAmDisconnected = true;
                isCount = false;
                Debug.LogError(isIAmDisconnected + " AM I ");
            }

            // A realtime wait keeps ticking even when Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(1);
        }
    }

    public void StopDisconnectionRoutine()
    {
        // Stops every run started under this name, including a refocus run, but leaves isCount and
        // counter as they were.
        StopCoroutine("PlayerOutofFocusRoutine");
    }
}
