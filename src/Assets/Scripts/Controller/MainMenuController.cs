/*
 * Drives the main menu: Awake caches the game, audio and central timer controllers, and Start
 * requests tournament state, refreshes the shared tournament end timer, wires the buttons, loads
 * saved data and registers with the HUD and back-button stacks. Button handlers gate play modes
 * and the tournament on the VIP state. The tournament button either opens
 * TournamentEntryController or, once an entry flag is stored, goes straight to the tournament.
 * TournamentEntryController calls back through TournamentEntryDone, which records the entry and
 * runs a timed series of leaderboard requests before switching scenes, while Update polls the end
 * timer and swaps the tournament button for a collect button when it expires.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreData;

public class MainMenuController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber
{
    /// <summary>
    /// When true, the quick-play button skips map selection and starts single player at a fixed
    /// location.
    /// </summary>
    public bool quickPlay;

    public Button pVpButton;
    public Button akhoniKhelun;
    public Button tournamentHome;
    public Button tournamentCollectButton;

    //For bonus coins after tournament finished
    public TourContragsPanel	contragsController;

    public GameObject		normalTournamentObject;
    public GameObject		grandObject;

    private IAudioController audioController;

    public ParticleSystem	pvpPar;
    public ParticleSystem	qucikPar;
    public ParticleSystem	tournaPar;

    public TournamentEntryController entryController;

    public GameObject		comingSoonGo;
    public GameTipController		gameTipController;

    [Header("Grand Tournament")]
    public GameObject		grandTournamentHolder;
    public Button		grandTourButton;

    public ParticleSystem	leftParticle;
    public ParticleSystem	rightParticle;

    public Image			grandBanngerImage;
    public Button			grandPopUpClose;

    public GameObject		grandPopUpHolder;

    /// <summary>
    /// PlayerPrefs key set to 1 once the player has entered a tournament; PlayerPrefs.GetInt
    /// returns 0 when it was never set, so the first tournament tap opens the entry panel.
    /// </summary>
    private const string	TOURNAMENT_ENTRY = "Tournament_Entry_Show";

    //This Url must be changed for promotion...
    private string		GRAND_IMG_URL = 
	"https://assets.example/TournamentBanner.png?alt=media&token=YOUR_STORAGE_TOKEN";

    /// <summary>
    /// Timer key shared with TournamentEntryController, which creates the subscriber under this
    /// name; both strings must match for Start here to find it.
    /// </summary>
    private static readonly string TOURNAMENT_END_TIMER = "TournamentEndTimer";

    /// <summary>
    /// Set by CheckThePlayerTopThree; it keeps its previous value when the top-ranked list is
    /// empty, because the loop body never runs.
    /// </summary>
    private bool		isPlayerOnTop = false;

    private GameController	gameController;

    private CoreData.ITimerSubscriber timerSubscriber;

    private CoreData.ICentralTimer centralTimer;

    private void Awake() {
        gameController			= GameController.Controller();
        audioController			= AudioController.GetAudioController();
	centralTimer			= CoreData.CentralTimer.GetCentralTimer();
    }

    /// <summary>
    /// CheckActiveTournament runs first so its requests go out before the rest of the menu is set
    /// up. The end timer is only picked up if a subscriber with the shared key already exists, so
    /// when none is registered timerSubscriber stays null and Update does nothing.
    /// </summary>
    private void Start() {
        CheckActiveTournament();
	
	if (GameController.Controller().DataManager.Tournament._id != null) {
	    if (centralTimer.HasExistingSubscriber(TOURNAMENT_END_TIMER)) {
		Debug.Log(centralTimer.HasExistingSubscriber(TOURNAMENT_END_TIMER)+" YES");
		timerSubscriber		= centralTimer.GetSubscriber(TOURNAMENT_END_TIMER);
		// Recomputes the remaining seconds from the end date instead of keeping the stored
		// countdown, then saves the timer data.
		timerSubscriber.SetExitTime(CalculateEndTime());
		CoreData.CentralTimer.GetCentralTimer().SaveData();
	    }
	}

        // In the editor the VIP state is forced to ELITE, which unlocks every gated button below.
        if (Application.isEditor) { gameController.vipState = VIPState.ELITE; }
        
	Debug.LogError("Time End");

	UniversalNotification.Contoller().StartChecking();
	ButtonInteraction();
	gameController.DataManager.LoadData();

	HUD.Controller().PushBackSubscriber(this);
	// InvokeRepeating finds the method by its name string, so renaming CheckContinousInternet
	// stops the check without an error; the first run comes after 3 s, then one every 3 s.
	InvokeRepeating("CheckContinousInternet", 3, 3);
	BackButtonController.backController.AddSubscriber(this);

	if (GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament) {
	    CheckThePlayerTopThree();
	}
	
	// During a brand promotion the banner is shown and downloaded and tips are skipped; otherwise
	// a tip is selected.
	if (GameController.Controller().DataManager.GameServerMiscData.grandTournamentData.isBrandPromotionGoing) {
	    grandTournamentHolder.SetActive(true);
	    StartCoroutine(DownloadGrandImage());
	}

	else { gameTipController.SelectTips(); }
    }

    /// <summary>
    /// Returns seconds from now until the tournament endDate, clamped at 0: an end date 90 s ahead
    /// gives 90, one 10 s past gives 0. DateTime.Parse throws a FormatException if endDate is not a
    /// parseable date.
    /// </summary>
    private float CalculateEndTime() {
	System.DateTime		aLbEnd;
	GoliTournament.Tournament aTournament = GameController.Controller().DataManager.Tournament;
	aLbEnd = System.DateTime.Parse(aTournament.endDate);

	float		endTime = (float)(aLbEnd - System.DateTime.Now).TotalSeconds;

	Debug
	    .LogError(endTime);

	if (endTime < 0) { endTime = 0; }

	Debug.LogError(endTime);

	return endTime;
    }

    private void Update() {
	// Only active when Start found an existing timer; once it reports done, the tournament button
	// is hidden and the collect button, which opens the congrats panel, is shown.
	if (timerSubscriber != null) {
	    if (centralTimer.HasExistingSubscriber(timerSubscriber.GetName())) {
		timerSubscriber			= centralTimer.GetSubscriber(TOURNAMENT_END_TIMER);

		if (timerSubscriber.IsDone()) {
		    tournamentHome.gameObject.SetActive(false);
		    tournamentCollectButton.gameObject.SetActive(true);
		}
	    }
	}
    }

    System.Collections.IEnumerator DownloadGrandImage() {

	// Yielding the WWW waits for the download to finish; the sprite then covers the whole texture,
	// with its pivot at the bottom-left corner (0,0).
	WWW		www = new WWW(GRAND_IMG_URL);
	yield return www;

	grandBanngerImage.gameObject.SetActive(true);
	grandBanngerImage.sprite = Sprite.Create(www.texture, new Rect(0, 0, 
	    www.texture.width, www.texture.height), new Vector2(0, 0));
	
	// The side particles start only after the banner is in place; the grand popup and the entry
	// panel hide them again.
	leftParticle.gameObject.SetActive(true);
	rightParticle.gameObject.SetActive(true);
    }

    /// <summary>
    /// Looks for the local player's ID in the top-ranked leaderboard and stops at the first match.
    /// A player found there gets a tournament leaderboard request with 6, anyone else an around-me
    /// request with 1, both for the entered tournament ID. GetTopRankedLeaderboard is called again
    /// for each loop test and each comparison.
    /// </summary>
    private void CheckThePlayerTopThree() {
	for (int i = 0; i < GameController.Controller().DataManager.LeaderBoard.GetTopRankedLeaderboard().Count; ++i) {
	    if (GameController.Controller().DataManager.LeaderBoard.GetTopRankedLeaderboard()[i].playerID == 
		GamesparksManager.SparkManager().PlayerId()) {
		isPlayerOnTop		= true;
		break;
	    }

	    else { isPlayerOnTop	= false; }
	}

	if (isPlayerOnTop) {
	    GamesparksManager.SparkManager().TournamentLeaderboardDataRequest(GameController.Controller().DataManager.GamePlayer.EnteredTournamentID, 6);
	}

	else { GamesparksManager.SparkManager().GetAroundMeTournamentLeaderboard(GameController.Controller().DataManager.GamePlayer.EnteredTournamentID, 1); }
    }

    private System.Collections.IEnumerator Routine() {
        yield return Waitings.WAIT_POINT_ONE;
        pVpButton.gameObject.SetActive(true);
        yield return Waitings.WAIT_POINT_FIVE;
        akhoniKhelun.gameObject.SetActive(true);
        yield return Waitings.WAIT_POINT_FIVE;
        tournamentHome.gameObject.SetActive(true);
    }

    /// <summary>
    /// Must run only once, because every call adds another listener to each button. It also uses
    /// the entry flag and tournament activity to decide which tournament visual shows, or whether
    /// the button is disabled.
    /// </summary>
    void ButtonInteraction(){

	pVpButton.onClick.AddListener(()=>{

	    // PvP is open to ELITE, PRO and NORMAL; any other state plays a notification and shows the
	    // restricted-access popup.
	    if(gameController.GetVipState == VIPState.ELITE ||
		gameController.GetVipState == VIPState.PRO ||
		gameController.GetVipState == VIPState.NORMAL) {

		audioController.PlayCommonSound(CommonSounds.ButtonTap);
		gameController.IsPVP = true;
		AnalyticsManager.Controller().PvpButton();
		 gameController.GoToMapselection();

	    }

	    else {

		audioController.PlayCommonSound(CommonSounds.Notification);
		UniversalPopUp.Controller().AccessRestrictedSection();
	    }
	});

	akhoniKhelun.onClick.AddListener(() => { 
	     audioController.PlayCommonSound(CommonSounds.ButtonTap);
	     gameController.IsPVP = false;
	     AnalyticsManager.Controller().QuickPlayButton();

	     if(quickPlay){

                 gameController.DataManager.GameLocation.CurrentSelectedLocation = "MIRPUR";
		 gameController.GoToSinglePlayer();
	     }
	     else{
		 gameController.GoToMapselection();
	     }
	});

	tournamentHome.onClick.AddListener(() => {

	    // The tournament is ELITE only. With the stored entry flag the player goes straight in;
	    // otherwise the entry panel opens with this menu as its callback, and the side particles
	    // are hidden until TournamentEntryController.Deactivate turns them back on through
	    // ActivateParticle.
	    if(gameController.GetVipState == VIPState.ELITE){

		if (PlayerPrefs.GetInt(TOURNAMENT_ENTRY) == 1) {

		    audioController.PlayCommonSound(CommonSounds.Scroll);
		    gameController.GoToTournament();
		}

		else {

		    audioController.PlayCommonSound(CommonSounds.Notification);
		    entryController.Activate(this);

		    leftParticle.gameObject.SetActive(false);
		    rightParticle.gameObject.SetActive(false);
		}
	    }

	    else{

		audioController.PlayCommonSound(CommonSounds.Notification);
		UniversalPopUp.Controller().AccessRestrictedSection();
	    }

	});

	//Check for Grand Tournament and normal tournament
	var tourna = GameController.Controller().DataManager.Tournament;
	Debug.LogError(tourna.isActive+" TOPUR ACTIVATE");
	// The tournament button stays usable when the player already entered or the tournament is
	// active; the grand flag then picks which of the two visuals is shown.
	if (GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament || tourna.isActive) {

	    // Parsed only for the log line below, yet it still throws if endDate is not a parseable
	    // date.
	    System.DateTime aEnd = System.DateTime.Parse(GameController.Controller().DataManager.Tournament.endDate);

	    Debug.LogError((System.DateTime.Now - aEnd).Days+"  Didf");

	    if (GameController.Controller().DataManager.GameServerMiscData.grandTournamentData.isGrandTournamentOn) {
		grandObject.SetActive(true);
		normalTournamentObject.SetActive(false);

	    } else {
		normalTournamentObject.SetActive(true);
		grandObject.SetActive(false);
	    }
	}
	else {
	    tournamentHome.interactable	= false; //if tournament is not active this won't be interactable...
	    comingSoonGo.SetActive(true);
	}

	grandTourButton.onClick.AddListener(() => {

		// Opening and closing the grand popup toggle the side particles in opposite directions, so
		// they are hidden while the popup is open.
		grandPopUpHolder.SetActive(true);
		leftParticle.gameObject.SetActive(false);
		rightParticle.gameObject.SetActive(false);
		
		
	});

	grandPopUpClose.onClick.AddListener(() => {
		grandPopUpHolder.SetActive(false);
		leftParticle.gameObject.SetActive(true);
		rightParticle.gameObject.SetActive(true);
	});


	tournamentCollectButton.onClick.AddListener(() => {
	    contragsController.Activate();
	});

    }

    /// <summary>
    /// Called by TournamentEntryController.Deactivate when a grand tournament or a brand promotion
    /// is on.
    /// </summary>
    public void ActivateParticle() {

	leftParticle.gameObject.SetActive(true);
	rightParticle.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes the connection state, then shows or hides the shared no-internet panel to match
    /// it.
    /// </summary>
    void CheckContinousInternet() {

        InternetNetwork.Controller().ContinousCheckForInternet();

        if (!InternetNetwork.Controller().IsInternetAvailable()) {
            UniversalPopUp.Controller().ActivateInternetPanel();
        }
        else{
            UniversalPopUp.Controller().DeactivateInternetPanel();
        }
    }

    /// <summary>
    /// Pops this menu from the HUD back stack before leaving for the home scene; BackPressed does
    /// the same for the device back button.
    /// </summary>
    public void HudBackPressed() {
        Debug.Log("pressed");
        HUD.Controller().PopBackSubscriber();
        gameController.GoToHomeScene();
    }

    public void PvPBurst() {
    }

    public void QuickBurst() {
    }

    public void TourBurst() {
    }

    public void BackPressed() {

	Debug.Log("pressed");
	HUD.Controller().PopBackSubscriber();
	gameController.GoToHomeScene();
    }

    /// <summary>
    /// Callback from TournamentEntryController's enter button. It marks the player as entered with
    /// the current tournament's ID and saves, sends the entry events, and stores the PlayerPrefs
    /// flag so later taps skip the entry panel. It then closes the panel and starts Waiting.
    /// </summary>
    public void TournamentEntryDone() {

	var gamePlayer = GameController.Controller().DataManager.GamePlayer;

	gamePlayer.IsPlayerEnterToTournament = true;
	gamePlayer.EnteredTournamentID = GameController.Controller().DataManager.Tournament._id;
	GameController.Controller().DataManager.SaveGamePlayer();
	HUD.Controller().UpdateHUD();

	AnalyticsManager.Controller().TournamentEntrySuccessfully();
	FirebaseAnalytics.Controller().TournamentEntrySuccessfully();

	FacebookManager.Controller().TournamentEntry();

	PlayerPrefs.SetInt(TOURNAMENT_ENTRY, 1);
	entryController.Deactivate();

	StartCoroutine(Waiting());
    }

    /// <summary>
    /// Shows a loading overlay while leaderboard calls go out. For the IDs TL and TL2 an initial
    /// entry is sent; after 1 s the player's position is requested, on the next frame a leaderboard
    /// request with 3 follows, and after another 1 s comes the top-three check. Nothing waits for
    /// responses, only the fixed delays. After 2 s more the overlay is removed and the tournament
    /// scene opens.
    /// </summary>
    private System.Collections.IEnumerator Waiting() {

	UniversalPopUp.Controller().ActivateNormalLoading();

	if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL") {
	    GamesparksManager.SparkManager().SendTournamentLeaderboardData(1000);
	}

	if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL2") {
	    GamesparksManager.SparkManager().SendTournamentLeaderboard2Data(0);
	}

	yield return Waitings.WAIT_ONE;

	GamesparksManager.SparkManager().GetPlayerLeaderboardPosition();
	yield return Waitings.END_OF_FRAME;
	GamesparksManager.SparkManager()
	    .TournamentLeaderboardDataRequest(GameController.Controller().DataManager.GamePlayer.EnteredTournamentID, 3);

	yield return Waitings.WAIT_ONE;

	CheckThePlayerTopThree();

	yield return Waitings.WAIT_TWO;
	
	UniversalPopUp.Controller().DeactivateNormalLoading();

	GameController.Controller().GoToTournament();
    }

    /// <summary>
    /// An entered player gets their tournament by ID and their leaderboard position requested; any
    /// other player triggers a request for the active tournament.
    /// </summary>
    public void CheckActiveTournament() {
        
	Debug.LogError(GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament + " YES ENTRY");
        Debug.LogError(GameController.Controller().DataManager.GamePlayer.EnteredTournamentID + " YES ID");
	if (GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament) {
		
	    GamesparksManager.SparkManager().GetTournamentByID(GameController.Controller().DataManager.GamePlayer.EnteredTournamentID);
	    GamesparksManager.SparkManager().GetPlayerLeaderboardPosition();
	}

	else {
		Debug.LogError("ACIVE Called");
		GamesparksManager.SparkManager().GetActiveTournament();
	}
    }
}
