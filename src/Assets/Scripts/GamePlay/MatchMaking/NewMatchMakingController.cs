using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
///This script manage matchmaking UI Components activation state, data setting in the componets,
///if matcmaking start process, call function
/// </summary>
public class NewMatchMakingController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber, IVideoUser
{
	public bool gotoTutorialMatch;

	public Animator playerPanelEntryAnim; //player user name background panel entry anim 
	public Animator playerProfileExtraPanelOpenAnim; //player trophy details animator
	public Animator oppnentPanelEntryAnim; //opponent user name background panel
	public Animator opponentProfileEntryAnim; //opponent trophy details panel activation state
	public Animator opponentProfileExtraPanelOpen; //opponent profile entry scale anim
	public Animator qsnIconDanceAnim; // question icon dance animator
	public Animator qsnIconStromAnim; // question mark icon animator
	public Animator vsEntry; // vs panel entry scale animator
	public Animator vsGlow; // vs panel glow border 

	public GameObject MMHud;
	public GameObject opponentBack; // opponent background animation

	public Animator battleFeeAnim; // battle fee entry aninmationr
	public Animator energyPanelAnim; // this is energy panel animator

	public CoinParticle playerCoin; // player coin panel
	public CoinParticle oppCoin; // Oppoonent coin panel
	public TextMeshProUGUI opTotalCoin; // total opponent coin text
	public TextMeshProUGUI playerTotalCoin; //total  coin in hand
	public TextMeshProUGUI arenaName;  // arena name;


	public Button findButton; // search for game button
	public Button cancelSearchButton; // cancel search button 

	public MatchmakingAvaterInfo playerAvatar;
	public MatchmakingAvaterInfo opponentAvatar;

	private bool isTimeUp;
	private IAudioController audioController;

	public SuperShotBuy superShotBuy;

	[Header("3d Part")]
	public Transform playerCharactersHolder;
	private GameObject[] playerCharacters; //player 3D players
	private Animator[] playerCharactersAnimator; //player 3D players animator
	public Transform oppCharacterHolder; 
	private GameObject[] oppCharacters; //opponent 3D players

	private Animator[] oppCharactersAnimator; //opponent 3D players animator
	public GameObject playerRawGo;
	public GameObject oppRawGo;

	public ParticleSystem playerStar;
	public ParticleSystem playerSingleStar;
	public ParticleSystem oppStar;
	public ParticleSystem oppSingleStar;
	public ParticleSystem singleStarFullScreen;

	public TextEffect coinTextEffect;
	public TextMeshProUGUI totalCoinText;

	public Animator questionMarkAnimator; // question mark animator

	public GameObject multipleQuestion; // multiple question panel

	//energy complete panel reward button
	//when searching energy, there will be an add, when the energy gained from the ad will appear a panel
	public GameObject gotEnergyPanel;
	public Button claimRewardButton;

	//it's an ad panel of the searching page
	public GameObject videoPlayer;
	public GameObject videoBanner;

	[Header("Data Part")]
	public TextMeshProUGUI playerPvpPlayed; //player's total match played
	public TextMeshProUGUI playerPvpWon; // player's total match  won             
	public TextMeshProUGUI oppPvpPlayed; // opponent's total match played
	public TextMeshProUGUI oppPvpWon; // opponent's total match won
	public TextMeshProUGUI playerTrophyText; //player total rank or trophy
	public TextMeshProUGUI oppTrophyText; // opponent total rank or trophy

	[Space(3)]
	public TextMeshProUGUI energyText; // vip not have energy. so this text is always gonna be  0.

	public OpsPanel opsPanel; // option Panel that appear when player press search button

	int playerIndex;
	int opponentIndex;

	/// <summary>
	/// Hashes are computed once so each SetTrigger call skips the string lookup. They must match
	/// the trigger names in the animator controllers.
	/// </summary>
	int ANIM_ENTRY = Animator.StringToHash("Entry");
	int ANIM_EXIT = Animator.StringToHash("Exit");

	private GameController gameController;
	private bool isSearchingGoing;
	/// <summary>
	/// The search loop adds one per WAIT_ONE pass while the value is below 15. Starting at 1 gives
	/// at most 14 passes, ending at exactly 15. That exact value is what selects the bot match
	/// afterwards.
	/// </summary>
	float timeLeft = 1f;

	// first initialize some values perticularly for matchmaking controller
	void Start()
	{
		gameController = GameController.Controller();
		isSearchingGoing = false;
		Set3Ddata();
		audioController = AudioController.GetAudioController();
		// The intro animation runs alongside the rest of Start. For tournaments it also starts the
		// search itself, so the find button is never needed there.
		StartCoroutine(MMAnimControl());

		// for tournament matchmaking. arena name is set from the tournament so it is not require as such
		if (GameController.Controller().IsTournamentMatch)
		{
			arenaName.text = "-----";
			// In a tournament the search starts automatically from MMAnimControl, so the find
			// button stays disabled. The arena name is filled in after an opponent is found.
			findButton.interactable = false;
			AnalyticsManager.Controller().TournamentMatchCount();
			FirebaseAnalytics.Controller().TournamentMatchCount();
		}
		else
		{
			arenaName.text = gameController.DataManager.GameLocation.GetLocationName();
		}
		BackButtonController.backController.AddSubscriber(this);

		playerTotalCoin.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin.ToString();
		playerPvpPlayed.text = GameController.Controller().DataManager.GamePlayer.PlayerStats.TotalMatchPlayed.ToString();
		playerPvpWon.text = GameController.Controller().DataManager.GamePlayer.PlayerStats.MatchWon.ToString();
		playerTrophyText.text = GameController.Controller().DataManager.GamePlayer.Trophy.TrophyAmount.ToString();

		//vip not have energy mechanism so always keep the energy zero
		if (GameController.Controller().vipState == VIPState.ELITE)
		{
			// Only ELITE players get the forced zero. Other states keep whatever energyText
			// already shows.
			energyText.text = "0";
		}

		//onclick of the find button calls
		findButton.onClick.AddListener(() =>
		{
			Debug.LogError("ITS FUCKING HERE");
			//plays find button sound
			audioController.PlayCommonSound(CommonSounds.ButtonTap);
			//if player has match fee then starts search for match with varios strategy

			if (gameController.DataManager.GamePlayer.Inventroy.HaveMatchFee())
			{
				//for elite vip player. no energy requires
				if (gameController.GetVipState == VIPState.ELITE)
				{
					// The find button always passes "false" here; only the automatic tournament
					// search passes "true".
					GamesparksManager.SparkManager().CreateGameRoom(gameController.DataManager.GameLocation.CurrentSelectedLocation, "false");
					StartCoroutine(StartSearching());
				}


				//hold else if expression to detect pro and normal vip state
				//for normal and pro vip player. calls energy require mechanis wit energy availabitili
				else if (gameController.GetVipState == VIPState.PRO || gameController.GetVipState == VIPState.NORMAL)
				{
					//if player has enough energy (depends on pro or normal) start the search for match.
					//otherwise it's call opspanel that deals with disable energy and shows 3 option to player to 
					// by hand or viaw ad and so on...
					if (gameController.DataManager.GamePlayer.Inventroy.isPlayableEnergy())
					{

						Debug.LogError("ITS FUCKING HERE");
						// Energy is spent before the search starts and the HUD is refreshed to
						// match. The panel path below spends nothing.
						GameController.Controller().DataManager.GamePlayer.Inventroy.EnergyForPvPGame();
						HUD.Controller().UpdateEnergyHUD();
						GamesparksManager.SparkManager().CreateGameRoom(gameController.DataManager.GameLocation.CurrentSelectedLocation, "false");
						StartCoroutine(StartSearching());
					}

					else
					{
						// No search is started on this path, so isSearchingGoing stays false and
						// the fee check below deducts nothing.
						opsPanel.Activate();
					}
				}
				else
				{
					//show popup that player dont have access 
					UniversalPopUp.Controller().AccessRestrictedSection();
				}

				//for normal match the player has to deduct match fee
				if (!gameController.IsTournamentMatch && isSearchingGoing)
				{
					// This amount must stay equal to the refund in CancelSearchRoutine.
					gameController.DataManager.GamePlayer.Inventroy.DeductCoin(1000);
				}
			}
			else
			{
				ToastMessageScript.Controller().showToastOnUiThread("Not Enough Resources!");
			}
		});


		//reward button normal vip
		claimRewardButton.onClick.AddListener(() =>
		{
			GotEnergyClaimReward();
		});


		//click button cancel search will cancel search process and withdraw from game
		//which is very important. as well as player have to get his/her fee back
		cancelSearchButton.onClick.AddListener(() =>
		{
			cancelSearchButton.interactable = false;
			// The button is disabled first so a second tap cannot start another withdrawal and a
			// second refund.
			StartCoroutine(CancelSearchRoutine());
		});

		SetPlayerAvatar();

		playerAvatar.InitialState(true);
		opponentAvatar.InitialState(false);

		// The method is called by name, so renaming it silently stops the check. The first call
		// comes after 3 seconds, then every 3 seconds.
		InvokeRepeating("CheckContinousInternet", 3, 3);
		HUD.Controller().PushBackSubscriber(this);
	}


	//cancel search coroutine, withdrawing from match and giving back the match fee,
	//then going back to the home scene for tournament match or map selection otherwise.
	private IEnumerator CancelSearchRoutine()
	{
		yield return Waitings.END_OF_FRAME;

		//withdrawing from game, also deletes. also giving backimng player's match fees
		GamesparksManager.SparkManager().WithdrawChallenge();
		GamesparksManager.SparkManager().DeleteIncompleteChallenge();
		if (!GameController.Controller().IsTournamentMatch)
		{
			// The refund follows the same rule as the deduction: tournament matches are never
			// charged, so they are never refunded.
			GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(1000);
		}
		// Saving before the scene change keeps the refunded coins.
		GameController.Controller().DataManager.SaveGamePlayer();
		yield return Waitings.WAIT_POINT_TWO;
		//checking whether it is a tournament match or normal match. Normal match has map selection page except
		//tournament match. so normal return has to be goto mapselection scene.
		if (GameController.Controller().IsTournamentMatch)
		{
			GameController.Controller().GoToHomeScene();
		}
		else
		{
			GameController.Controller().GoToMapselection();
		}
	}


	//for tournament match the search starts automatically after a short wait
	private IEnumerator WaitBeforeSearch()
	{
		yield return Waitings.WAIT_POINT_SEVEN;
		// This is the only search start that passes "true".
		GamesparksManager.SparkManager().CreateGameRoom(gameController.DataManager.GameLocation.CurrentSelectedLocation, "true");
		StartCoroutine(StartSearching());
	}


	//matchmaking start search process routine, anim controll
	private IEnumerator SearchPressedRoutine()
	{
		findButton.GetComponent<Animator>().SetTrigger(ANIM_EXIT);
		MMHud.GetComponent<Animator>().SetTrigger("MoveUp");
		yield return Waitings.WAIT_POINT_TWO;
		battleFeeAnim.SetTrigger("BattleFeeMove");
		energyPanelAnim.SetTrigger("EnergyFeeMove");
		multipleQuestion.SetActive(true);
		questionMarkAnimator.SetTrigger("Rotation");
		cancelSearchButton.gameObject.SetActive(true);
	}

	//store player and opponent character gameobjects and animators which will give us 3d support for matchmaking
	private void Set3Ddata()
	{
		// The last child of each holder is left out of the arrays. A holder therefore needs at
		// least one child, and an avatar index must be below childCount - 1.
		playerCharacters = new GameObject[playerCharactersHolder.childCount - 1];
		playerCharactersAnimator = new Animator[playerCharactersHolder.childCount - 1];

		for (int i = 0; i < playerCharactersHolder.childCount - 1; i++)
		{
			playerCharacters[i] = playerCharactersHolder.GetChild(i).gameObject;
			playerCharactersAnimator[i] = playerCharactersHolder.GetChild(i).GetComponent<Animator>();

		}

		oppCharacters = new GameObject[oppCharacterHolder.childCount - 1];
		oppCharactersAnimator = new Animator[oppCharacterHolder.childCount - 1];
		for (int i = 0; i < oppCharacterHolder.childCount - 1; i++)
		{
			oppCharacters[i] = oppCharacterHolder.GetChild(i).gameObject;
			oppCharactersAnimator[i] = oppCharacterHolder.GetChild(i).GetComponent<Animator>();
		}
	}


	//show pvp status such as -> TotalMatchPlayed, MatchWon, trophy  rank , info from opponent
	private void SetOpponentInfo()
	{
		opTotalCoin.text = GamesparksManager.SparkManager().GetOpponentData().inventory.Coin.ToString();
		oppPvpPlayed.text = GamesparksManager.SparkManager().GetOpponentData().playerStats.TotalMatchPlayed.ToString();
		oppPvpWon.text = GamesparksManager.SparkManager().GetOpponentData().playerStats.MatchWon.ToString();
		oppTrophyText.text = GamesparksManager.SparkManager().GetOpponentData().trophy.TrophyAmount.ToString();
	}

	//show pvp status such as -> TotalMatchPlayed, MatchWon, trophy  rank , info from bot
	private void SetBotOpponentInfo()
	{
		opTotalCoin.text = gameController.DataManager.GetRandomBot().botPlayerData.inventory.Coin.ToString();
		oppPvpPlayed.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerStats.TotalMatchPlayed.ToString();
		oppPvpWon.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerStats.MatchWon.ToString();
		oppTrophyText.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.trophy.TrophyAmount.ToString();
	}


	//starts the change to the tutorial or toss scene
	internal void ChangeScene()
	{
		StartCoroutine(ChangeCoroutine());
	}


	//there is a short delay before the match start
	private IEnumerator ChangeCoroutine()
	{
		yield return Waitings.END_OF_FRAME;
		yield return Waitings.WAIT_POINT_ONE;
		if (gotoTutorialMatch)
		{
			gameController.GoToTutorialScene();
		}
		else
		{
			gameController.GoToTossScene();
		}
	}

	//continously check for internet, if internet is not available it will open a pop up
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




	//it is called something matchmaking found or may from once in bot not found, in both case opponent panels works.
	//Opponent panel includes his trophy, rank, shootout coin, vs panel, dance, addition UI panel appear with animation.
	private IEnumerator PlayerGetRoutine()
	{
		multipleQuestion.SetActive(false);
		yield return Waitings.WAIT_POINT_TWO;
		vsEntry.SetTrigger(ANIM_ENTRY);

		yield return Waitings.WAIT_POINT_FIVE;
		singleStarFullScreen.gameObject.SetActive(true);
		singleStarFullScreen.Play();
		yield return Waitings.WAIT_POINT_THREE;

		// A scale of -1 on x and y mirrors the opponent background on both axes before its
		// animator is enabled.
		opponentBack.GetComponent<RectTransform>().localScale = new Vector3(-1, -1, 1);
		opponentBack.GetComponent<Animator>().enabled = true;
		yield return Waitings.WAIT_POINT_FIVE;

		vsGlow.gameObject.SetActive(true);

		yield return Waitings.WAIT_POINT_FIVE;
		opponentProfileEntryAnim.SetTrigger(ANIM_ENTRY);
		oppRawGo.SetActive(true);
		oppCharacterHolder.gameObject.SetActive(true);

		yield return Waitings.WAIT_POINT_FIVE;
		opponentProfileExtraPanelOpen.SetTrigger(ANIM_ENTRY);

		yield return Waitings.WAIT_POINT_FIVE;
		//play star effect and update user ui  when match is not tournament match
		if (!gameController.IsTournamentMatch)
		{
			playerCoin.Explosion();
			oppCoin.Explosion();
			// This refreshes the HUD after the match fee taken at search start. It runs only for
			// non-tournament matches, which are the ones that paid.
			HUD.Controller().UpdateHUDAfterAddCurrency(TextEffectType.DECREASE);
			playerTotalCoin.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin.ToString();
			playerStar.gameObject.SetActive(true);
			playerStar.Play();
			playerSingleStar.gameObject.SetActive(true);
			playerSingleStar.Play();
			oppStar.gameObject.SetActive(true);
			oppSingleStar.gameObject.SetActive(true);
			oppStar.Play();
			oppSingleStar.Play();
			yield return Waitings.WAIT_ONE_POINT_FIVE;
			// The coin text counts up from 0 to 2000 after the star effects have played.
			coinTextEffect.StartTextEffect(0, 2000, TextEffectType.INCREASE);
		}
	}


	// matchmaking procedures will be started from here, it may tournament bot or offline bot or random pvp match
	// it has 3 mechanism. Firstly if no player found, it goes to offline bot, if player found it goes to pvp match
	// if tutorial, it will begin tutorial match.
	private IEnumerator StartSearching()
	{
		//disable back button of the hud 
		HUD.Controller().BackButtonInteractionFalse();
		// This flag is set before the first yield so the find-button listener and BackPressed both
		// see it immediately.
		isSearchingGoing = true;
		SearchingState();
		StartCoroutine(SearchPressedRoutine());

		//starts tutorial match
		if (gotoTutorialMatch)
		{
			gameController.IsBotMatch = true;
			GamesparksManager.SparkManager().DeleteIncompleteChallenge();
			// With no remote opponent, the local player's own id is used as the next player id.
			GamesparksManager.SparkManager().NextPlayerId = GamesparksManager.SparkManager().PlayerId();
			gameController.DataManager.SelectBot();
			SetBotOpponentInfo();
			opponentAvatar.LoadCompleteState(false);
			yield return Waitings.WAIT_POINT_ONE;
			// In the tutorial the opponent character is shown before the opponent panel routine;
			// on the bot path below it is shown after.
			oppCharacters[gameController.DataManager.GetRandomBot().botPlayerData.avatarIndex].SetActive(true);

			yield return StartCoroutine(PlayerGetRoutine());

			yield return Waitings.WAIT_ONE;
			superShotBuy.Activate(this);
		}

		//detect game mechanism whether it is bot or pvp match
		// the search has a 15 sec limit, after that it goes to bot match.
		// if any pvp found then push the pvp postion and handle pvp match.
		else
		{
			while (timeLeft < 15 && !GamesparksManager.SparkManager().IsPlayerFound())
			{
				timeLeft++;
				if (timeLeft > 10)
				{
					// Cancelling is hidden once timeLeft passes 10, from the tenth pass on, so a
					// match cannot be withdrawn close to the bot fallback.
					cancelSearchButton.gameObject.SetActive(false);
				}
				yield return Waitings.WAIT_ONE;
				Debug.Log(timeLeft);
				isTimeUp = true;
			}
			if (GamesparksManager.SparkManager().IsPlayerFound()) cancelSearchButton.gameObject.SetActive(false);
			// The bot match is chosen only when all passes ran out and the server still reports no
			// player. A player found on the last pass keeps the PvP path.
			if (timeLeft == 15 && !GamesparksManager.SparkManager().IsPlayerFound()) { gameController.IsBotMatch = true; }

			Debug.Log("Time Finished, search for bot");
			//deals with bot
			if (gameController.IsBotMatch)
			{
				GamesparksManager.SparkManager().DeleteIncompleteChallenge();
				GamesparksManager.SparkManager().NextPlayerId = GamesparksManager.SparkManager().PlayerId();
				gameController.DataManager.SelectBot();
				SetBotOpponentInfo();
				opponentAvatar.LoadCompleteState(false);
				yield return Waitings.WAIT_POINT_ONE;
				yield return StartCoroutine(PlayerGetRoutine());
				oppCharacters[gameController.DataManager.GetRandomBot().botPlayerData.avatarIndex].SetActive(true);
				oppCharacters[gameController.DataManager.GetRandomBot().botPlayerData.avatarIndex].GetComponent<Striker>().SetCustomizedPlayer(false);
				yield return Waitings.WAIT_ONE;
			}
			// deals with pvp match, find whether player finds any match, then do the opponent panel works
			//creates a firebase entry for the match and sends its key to the opponent.
			else
			{
				// Normally this is already true here; otherwise it polls every half second until
				// an opponent is reported.
				while (!GamesparksManager.SparkManager().IsPlayerFound())
				{
					Debug.Log(GamesparksManager.SparkManager().IsPlayerFound());
					yield return Waitings.WAIT_POINT_FIVE;
				}
				yield return Waitings.END_OF_FRAME;

				FacebookManager.Controller().GetOtherUserProfilePicture(GamesparksManager.SparkManager().GetOpponentData().FB);

				yield return Waitings.WAIT_ONE_POINT_FIVE;

				SetOpponentInfo();

				opponentAvatar.LoadCompleteState(false);
				yield return StartCoroutine(PlayerGetRoutine());

				oppCharacters[GamesparksManager.SparkManager().GetOpponentData().avatarIndex].SetActive(true);
				oppCharacters[GamesparksManager.SparkManager().GetOpponentData().avatarIndex].GetComponent<Striker>().SetCustomizedPlayer(false);

				Debug.Log(GamesparksManager.SparkManager().IsCreateFirebaseDatabase());
				// Only the side for which this returns true creates the match entry and sends its
				// key to the opponent.
				if (GamesparksManager.SparkManager().IsCreateFirebaseDatabase())
				{

					FirebaseManager.Controller().AddNewEntry(GamesparksManager.SparkManager().PlayerId(), GamesparksManager.SparkManager().GetOpponentId());
					yield return Waitings.WAIT_ONE;
					GamesparksManager.SparkManager().SendKey(FirebaseManager.Controller().Key);

					//send arena name to opponent if it is a tournament match
					if (GameController.Controller().IsTournamentMatch)
					{
						GamesparksManager.SparkManager().SendArenaNameForTournamentMatch(GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation);
					}

					yield return Waitings.WAIT_ONE;
					GamesparksManager.SparkManager().SendKey(FirebaseManager.Controller().Key);
					Debug.Log(FirebaseManager.Controller().Key);
				}

				yield return Waitings.WAIT_ONE_POINT_FIVE;

				Debug.Log("dskfhhsdf" + GamesparksManager.SparkManager().IsCreateFirebaseDatabase());

				//arena name information only available for tournament match. so the statement is shown below
				if (GameController.Controller().IsTournamentMatch)
				{
					// Replaces the "-----" placeholder set in Start for tournament matches.
					arenaName.text = GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation;
				}
			}
			yield return Waitings.END_OF_FRAME;

			yield return Waitings.END_OF_FRAME;
			GameController.Controller().DataManager.SaveGamePlayer();
			// Marks the session start time used by analytics.
			AnalyticsManager.Controller().GameSeesionTime = Time.time;

			//activate superShotBuy, a ui panel to purcahse superShot if it exits with addition of some coin. this ui acts
			//as an advertisement method to interact player before match start
			superShotBuy.Activate(this);

		}
	}

	//set UI components and gameobject in in-active state in the libe of searching mechanism
	private void SearchingState()
	{
		opponentAvatar.SearchingState();
		findButton.gameObject.SetActive(false);
		videoBanner.SetActive(false);
		videoPlayer.SetActive(false);
	}


	//set player details after loading player profile picture. Active state of the image component is called
	private void SetPlayerAvatar()
	{
		playerAvatar.LoadCompleteState(true);
	}


	//this method calls for some ui animation such as vs - panel activation, top border panel activation, bottom border acativation
	//it also sets 3d gameobject for the main matchmaking scene
	private IEnumerator MMAnimControl()
	{
		multipleQuestion.SetActive(false);
		yield return Waitings.WAIT_POINT_ONE;

		playerPanelEntryAnim.SetTrigger(ANIM_ENTRY);

		yield return Waitings.WAIT_POINT_ONE;
		oppnentPanelEntryAnim.SetTrigger(ANIM_ENTRY);

		yield return Waitings.WAIT_POINT_TWO;
		playerProfileExtraPanelOpenAnim.SetTrigger(ANIM_ENTRY);

		yield return Waitings.WAIT_POINT_TWO;

		playerRawGo.SetActive(true);

		playerCharactersHolder.gameObject.SetActive(true);
		// The saved avatar index must be inside playerCharacters, which excludes the holder's last
		// child.
		playerCharacters[gameController.DataManager.GamePlayer.AvatarIndex].SetActive(true);
		playerCharacters[gameController.DataManager.GamePlayer.AvatarIndex].GetComponent<Striker>().SetCustomizedPlayer(true);
		yield return Waitings.WAIT_ONE;
		findButton.gameObject.SetActive(true);
		MMHud.gameObject.SetActive(true);
		energyPanelAnim.gameObject.SetActive(true);
		battleFeeAnim.gameObject.SetActive(true);

		yield return Waitings.WAIT_POINT_FIVE;
		questionMarkAnimator.SetTrigger("Bounce");

		yield return Waitings.WAIT_POINT_THREE;
		if (GameController.Controller().IsTournamentMatch)
		{
			StartCoroutine(WaitBeforeSearch());
		}
	}



	//back button event cancel matchmaking search, push back subscirber from the stack
	// and go to map selection page to select map one more time
	public void HudBackPressed()
	{
		audioController.PlayCommonSound(CommonSounds.BackButton);
		// Both back stacks are popped so neither still points at this controller after the scene
		// changes.
		HUD.Controller().PopBackSubscriber();
		BackButtonController.backController.PopBackButtonSubscriber();
		gameController.GoToMapselection();
	}


	//activate the full screen single star particle when the coins reach
	public void CoinReached()
	{
		Debug.LogError("REACHED");
		singleStarFullScreen.gameObject.SetActive(true);
		singleStarFullScreen.Play();
	}


	//unity back button (androids) is blocked while searching because it will not play nicely with
	//pvp mechanism. backward any time means loss of match fee.
	public void BackPressed()
	{
		// Going back during a search would lose the fee, so only a toast is shown. Tournament
		// matches never allow going back from here.
		if (isSearchingGoing)
		{
			audioController.PlayCommonSound(CommonSounds.Notification);
			ToastMessageScript.Controller().showToastOnUiThread("Can not go back During Matchmaking");
		}
		else if (!GameController.Controller().IsTournamentMatch)
		{
			HudBackPressed();
		}
	}

	//called when the energy ad video is completed, shows the energy reward panel
	public void VideoCompleted()
	{
		gotEnergyPanel.SetActive(true);
		audioController.PlayCommonSound(CommonSounds.Instant);
		AnalyticsManager.Controller().AdAnalysis("Energy_Gain");
	}


	//collect video reward
	private void GotEnergyClaimReward()
	{
		audioController.PlayCommonSound(CommonSounds.EnergyRefill);
		gotEnergyPanel.SetActive(false);
		// One claim adds 50 energy, and the save makes it persist.
		GameController.Controller().DataManager.GamePlayer.Inventroy.AddEnergy(50);
		GameController.Controller().DataManager.SaveGamePlayer();
		HUD.Controller().UpdateEnergyHUD();
	}

}
