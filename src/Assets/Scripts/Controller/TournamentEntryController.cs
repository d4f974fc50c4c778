/*
 * Shows the tournament entry panel and keeps the shared tournament end timer running. For an
 * active tournament, Start creates or refreshes the central timer subscriber named
 * TournamentEndTimer, and Update writes its remaining time into the panel. Activate stores the
 * calling MainMenuController and pushes this panel onto the HUD and device back-button stacks.
 * Deactivate pops both, and the enter button saves the timer and hands control back through
 * TournamentEntryDone.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using CoreData;

public class TournamentEntryController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber {

    public GameObject		holder;
    public Image		background;
    public Button		closeButton;
    public Button		enterButton;
    public TextMeshProUGUI	tournamentName;
    public TextMeshProUGUI	timerText;

    private MainMenuController	controller;
    private CoreData.ITimerSubscriber timerSubscriber;
    private CoreData.ICentralTimer centralTimer;

    private static readonly string TOURNAMENT_END_TIMER = "TournamentEndTimer";

    private GoliTournament.Tournament tournament;

    private IAudioController audioController;

    private void Awake() {

	tournament		= GameController.Controller().DataManager.Tournament;
	centralTimer		= CoreData.CentralTimer.GetCentralTimer();
    }

    private void Start()
    {
	audioController		= AudioController.GetAudioController();

        tournamentName.text = tournament.tournamentName;

	if(GameController.Controller().DataManager.Tournament.isActive){

	    Debug.LogError("TIMER STARTED dddd ");

	    // Reuses an existing subscriber under the shared key and resets its exit time; otherwise
	    // it registers a new one, which MainMenuController.Start finds later.
	    if (centralTimer.HasExistingSubscriber(TOURNAMENT_END_TIMER)) {
		Debug.Log(centralTimer.HasExistingSubscriber(TOURNAMENT_END_TIMER));
		timerSubscriber		= centralTimer.GetSubscriber(TOURNAMENT_END_TIMER);

		timerSubscriber.SetExitTime(CalculateEndTime());
	    } else {
		timerSubscriber			= new TimerSubscriber(TOURNAMENT_END_TIMER, CalculateEndTime());
		centralTimer.AddSubscriber(timerSubscriber);

		Debug.LogError("TIMER STARTED");
	    }
	}

	closeButton.onClick.AddListener(() => {
	    Deactivate();
	});

	enterButton.onClick.AddListener(() => {

	    audioController.PlayCommonSound(CommonSounds.Scroll);

	    GameController.Controller().DataManager.SaveCentralTimer();
	    controller.TournamentEntryDone();
	});

	centralTimer.SaveData();
    }

    /// <summary>
    /// Seconds until the end date. Unlike MainMenuController's version the result is not clamped,
    /// so a date 30 s in the past gives -30.
    /// </summary>
    private float CalculateEndTime() {
	System.DateTime		aLbEnd;
	aLbEnd = System.DateTime.Parse(tournament.endDate);

	float		endTime = (float)(aLbEnd - System.DateTime.Now).TotalSeconds;
	return endTime;
    }

    private void Update() {
	if (timerSubscriber != null) {
	    if (centralTimer.HasExistingSubscriber(timerSubscriber.GetName())) {
		timerSubscriber			= centralTimer.GetSubscriber(TOURNAMENT_END_TIMER);

		// The text only updates while the timer runs, so it keeps its last value once the timer is
		// done.
		if (!timerSubscriber.IsDone()) {
		    timerText.text = CoreData.CentralTimer.GetCentralTimer().GetHourMinuteFormat(TOURNAMENT_END_TIMER);
		}
	    }
	}
    }

    /// <summary>
    /// Must be called before the enter button is used, since that handler calls
    /// controller.TournamentEntryDone.
    /// </summary>
    public void Activate(MainMenuController controller) {

	this.controller = controller;

	holder.SetActive(true);
	background.enabled = true;
	HUD.Controller().PushBackSubscriber(this);

	BackButtonController.backController.AddSubscriber(this);
    }

    /// <summary>
    /// Back pops both back stacks; the menu's particles are restored only when a grand tournament
    /// or brand promotion is on.
    /// </summary>
    public void Deactivate() {		

	audioController.PlayCommonSound(CommonSounds.BackButton);
	Back();
	holder.SetActive(false);
	background.enabled = false;

	if (GameController
	    .Controller()
	    .DataManager
	    .GameServerMiscData
	    .grandTournamentData
	    .isGrandTournamentOn || 
		GameController
		.Controller()
		.DataManager
		.GameServerMiscData
		.grandTournamentData
		.isBrandPromotionGoing) {

	    controller.ActivateParticle();
	}
    }

    public void HudBackPressed() {

	Deactivate();
    }

    public void BackPressed() {

	Deactivate();
    }

    private void Back() {
	HUD.Controller().PopBackSubscriber();

	BackButtonController.backController.PopBackButtonSubscriber();
    }
}
