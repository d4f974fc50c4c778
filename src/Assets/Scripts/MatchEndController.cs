/*
 * Drives the end-of-match screen for a head-to-head match against either a bot or a networked
 * opponent. Start builds arrays of the 3D winner and loser characters and wires the buttons.
 * SetData then picks the bot or networked branch, which fills both score panels, applies coin,
 * trophy, streak and quest changes and records the avatar indices, after which DataUpdate updates
 * match statistics. AnimRoutine plays a timed reveal of both characters and the coin burst, and
 * CoinReachOnDestination continues it into the button panel and chest. The "player" panel fields
 * and playerIndex describe the winner's side (the local player on a draw), so on a loss the local
 * player's data lands in the "opponent" fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Implements IBackButtonSubscriber, registered in Start so the back key reaches BackPressed, and
/// IVideoUser, the type passed to ShowAd, with VideoCompleted as its reward callback.
/// </summary>
public class MatchEndPvP : MonoBehaviour, IBackButtonSubscriber, IVideoUser
{
    #region Animator
    [Header("Animator")]
    public Animator winnerHolder;
    public Animator loserHolder;
    public Animator winnerImageAnim;
    public Animator winnerImage3D;
    public Animator coinImageAnim;
    public Animator buttonPanel;
    public Animator winnerTextAnimator;

    public Animator winnerChestAnim;
    public Image winnerChestImage;
    public Image loserChestImage;
    /// <summary>
    /// Trigger names are hashed once so every SetTrigger on the UI animators skips a string lookup;
    /// ENTRY and EXIT are shared by all of them.
    /// </summary>
    private int ENTRY = Animator.StringToHash("Entry");
    private int EXIT = Animator.StringToHash("Exit");

    #endregion

    [Header("Gameobjects")]
    public GameObject opponentWin;
    public GameObject playerWin;
    public GameObject playerLose;
    public GameObject opponentLose;

    #region 3D Part

    [Header("3d Part")]
    public Transform winnerCharactersHolder;
    /// <summary>
    /// Filled in Start from every child of winnerCharactersHolder except the last one and indexed
    /// by avatar index, so an avatar index must stay below childCount - 1.
    /// </summary>
    private GameObject[] winnerCharacters;
    /// <summary>
    /// Parallel to winnerCharacters: element i is the Animator on the same child, used to fire the
    /// "win" trigger.
    /// </summary>
    private Animator[] winnerCharactersAnimator;

    public Transform loserCharacterHolder;
    /// <summary>
    /// Built the same way from loserCharacterHolder, with a parallel Animator array used for the
    /// "lose" trigger.
    /// </summary>
    private GameObject[] loserCharacters;
    private Animator[] loserCharactersAnimator;

    public CoinParticle coinParticle;

    /// <summary>
    /// These three particle systems are played both by AnimRoutine and by AfterAdAnimRoutine after
    /// a claim.
    /// </summary>
    public ParticleSystem chotoStar;
    public ParticleSystem singleStar;
    public ParticleSystem chotoCoin;

    [Header("WinnerChest")]
    public ParticleSystem winnerChestChotoStar;
    public ParticleSystem winnerChestSingleStar;
    public ParticleSystem singleStarFullScreen;

    #endregion

    [Header("Scripts")]
    public TextEffect winnerCoinTextEffect;
    public TextEffect totalCoinTextEffect;

    [Header("Player Info")]
    public Image playerImage;
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI playerRuns;
    public TextMeshProUGUI playerOuts;
    public TextMeshProUGUI playerRunsTotal;
    public TextMeshProUGUI playerTrophy;
    public TextMeshProUGUI playerWinningStreak;

    [Header("Opponent Info")]
    public Image opponentImage;
    public TextMeshProUGUI opponentName;
    public TextMeshProUGUI opponentsRuns;
    public TextMeshProUGUI opponentsOuts;
    public TextMeshProUGUI opponentsRunsTotal;
    public TextMeshProUGUI opponentTrophy;
    public TextMeshProUGUI opponentWinningStreak;

    #region Avatar

    [Header("Box")]
    public GameObject playerAvatarBox1;
    public GameObject playerAvatarBox2;
    public GameObject opponentAvatarBox1;
    public GameObject opponentAvatarBox2;
    public GameObject playerWinBack;
    public GameObject playerLoseBack;
    public GameObject opponentWinBack;
    public GameObject opponentLoseBack;

    #endregion

    //For Claim Button
    [Space]
    public Button mainMenu;
    public Button quitButton;
    public Button watchVideo;

    /// <summary>
    /// Holds the watch-video option; VideoCompleted hides it and shows claimButton in its place.
    /// </summary>
    public GameObject watchPanel;

    public Button claimButton;
    /// <summary>
    /// Set once the 500-coin claim is pressed; after that CoinReachOnDestination no longer starts
    /// AninRoutineContinue.
    /// </summary>
    bool isClaimButton = false;

    #region RawImage for test

    [Space]
    public GameObject playerRawImage;
    public GameObject opponentRawImage;

    #endregion

    /// <summary>
    /// Avatar index shown in the winner slot: the local player's on a win or draw, the other side's
    /// on a loss. The UpdateInfo methods set it before AnimRoutine reads it.
    /// </summary>
    private int playerIndex;
    /// <summary>
    /// Avatar index for the loser slot, mirrored the same way as playerIndex.
    /// </summary>
    private int opponentIndex;

    /// <summary>
    /// Match result copied in by UpdateInfoForBotMatch or UpdateInfoForNormalMatch; DataUpdate,
    /// ShowWinner, ShowLoser and SetChestImage all read it, so it must be set before any of them
    /// runs.
    /// </summary>
    private EndPanelInfo info;
    static UnityEngine.Events.UnityAction adv;

    /// <summary>
    /// Order matters: the character arrays are built first, SetData fills info and both avatar
    /// indices, and the save after it persists the coin, trophy and stat changes SetData made.
    /// AnimRoutine starts last and only touches the characters after its delays, by which time both
    /// indices are set.
    /// </summary>
    void Start()
    {
        AnalyticsManager.Controller().GameTime();

        // The last child of each holder is left out; a holder with 6 children yields arrays of
        // length 5 holding children 0 to 4.
        winnerCharacters = new GameObject[winnerCharactersHolder.childCount - 1];
        winnerCharactersAnimator = new Animator[winnerCharactersHolder.childCount - 1];

        for (int i = 0; i < winnerCharactersHolder.childCount - 1; i++)
        {
            winnerCharacters[i] = (winnerCharactersHolder.GetChild(i).gameObject);
            winnerCharactersAnimator[i] = winnerCharactersHolder.GetChild(i).GetComponent<Animator>();
        }

        loserCharacters = new GameObject[loserCharacterHolder.childCount - 1];
        loserCharactersAnimator = new Animator[loserCharacterHolder.childCount - 1];

        for (int i = 0; i < loserCharacterHolder.childCount - 1; i++)
        {
            loserCharacters[i] = (loserCharacterHolder.GetChild(i).gameObject);
            loserCharactersAnimator[i] = loserCharacterHolder.GetChild(i).GetComponent<Animator>();
        }

        ButtonInteraction();

        SetData();

        // Registers for the back key, which BackPressed turns into the same exit path as the main
        // menu button.
        BackButtonController.backController.AddSubscriber(this);
        GameController.Controller().DataManager.SaveData();
        StartCoroutine(AnimRoutine());
    }

    /// <summary>
    /// Updates the local player's statistics from info: the PvP match count rises by one,
    /// info.playerRuns is added to the run total, and the high score is replaced only when
    /// IsPvpHighScore accepts the new runs. Called at the end of SetData, so info is already set.
    /// </summary>
    private void DataUpdate()
    {
        GameController.Controller().DataManager.GamePlayer.PlayerStats.PVPMatchIncrease();
        GameController.Controller().DataManager.GamePlayer.PlayerStats.UpdateTotalpvpRun(info.playerRuns);

        if (GameController.Controller().DataManager.GamePlayer.PlayerStats.IsPvpHighScore(info.playerRuns))
        {
            GameController.Controller().DataManager.GamePlayer.PlayerStats.SetPvpHighScoreAndTime(info.playerRuns);
        }

        // A win raises the won count and a loss the loss count; a draw changes neither and returns
        // early after activating opponentWin.
        if (info.playerWon)
        {
            GameController.Controller().DataManager.GamePlayer.PlayerStats.MatchWonIncrease();
            playerWin.SetActive(true);
        }
        else if (info.isDrawnMatch)
        {
            opponentWin.SetActive(true);
            return;
        }
        else
        {
            opponentWin.SetActive(true);
            GameController.Controller().DataManager.GamePlayer.PlayerStats.MatchLossIncrease();
        }
    }

    /// <summary>
    /// Wires the four buttons once. The reward flow runs video first, then claim: watchVideo asks
    /// the ad controller for a video with this object as receiver, and VideoCompleted then reveals
    /// claimButton.
    /// </summary>
    private void ButtonInteraction()
    {
        claimButton.onClick.AddListener(() =>
        {
            isClaimButton = true;
            // The claim adds 500 coins and disables the button straight away so further taps do
            // nothing; the HUD refresh afterwards shows the new balance with the increase effect.
            GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(500);
            claimButton.interactable = false;
            AfterAdsAnim();
            HUD.Controller().UpdateHUDAfterAddCurrency(TextEffectType.INCREASE);
        });

        watchVideo.onClick.AddListener(() =>
        {
            AdController.GetAdController().ShowAd(this, "normalpvpmatch");
        });

        mainMenu.onClick.AddListener(() =>
        {
            MainMenuButtonFunction();
        });

        quitButton.onClick.AddListener(() =>
        {
            Application.Quit();

        });
    }

    /// <summary>
    /// Chooses the bot or networked branch by IsBotMatch; both receive the same GetEndPanelInfo
    /// result. DataUpdate must come afterwards because it reads the info field those branches
    /// store.
    /// </summary>
    private void SetData()
    {
        if (GameController.Controller().IsBotMatch)
        {
            UpdateInfoForBotMatch(GameController.Controller().GetEndPanelInfo());
        }
        else
        {
            UpdateInfoForNormalMatch(GameController.Controller().GetEndPanelInfo());
        }

        DataUpdate();
    }

    /// <summary>
    /// Shared exit path for the main menu button and the back key. It records whether the game
    /// counts as won: always false in a tournament, the end-panel playerWon flag in a bot match,
    /// otherwise the result reported by GamesparksManager. It then resets the network managers and
    /// the bot, PvP and special-shot flags, saves to server and locally, and loads the home scene
    /// only after a wait.
    /// </summary>
    private void MainMenuButtonFunction()
    {
        if (!GameController.Controller().IsTournamentMatch)
        {
            if (GameController.Controller().IsBotMatch)
            {
                GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = GameController.Controller().GetEndPanelInfo().playerWon;
            }
            else
            {
                GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = GamesparksManager.SparkManager().IsWonTheGame();
            }
        }
        else
        {
            GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = false;
        }

        AnalyticsManager.Controller().BotMatchEnd();
        GamesparksManager.SparkManager().Reset();
        FirebaseManager.Controller().Reset();
        GameController.Controller().IsBotMatch = false;
        GameController.Controller().IsPVP = false;
        GameController.Controller().IsSpecialShotAvailable = false;
        GameController.Controller().DataManager.ServerGamePlayerDataSave();
        GameController.Controller().DataManager.SaveData();
        StartCoroutine(Waiting());
    }

    private IEnumerator Waiting()
    {
        // The scene switch is delayed by this yield; both saves were already started before it.
        yield return Waitings.WAIT_POINT_SEVEN;
        GameController.Controller().GoToHomeScene();
    }


    #region  Animation and Character Selection

    /// <summary>
    /// Timed reveal started once from Start. Both panels enter after a short delay, then the winner
    /// images are activated and triggered one wait apart. The winner and loser characters follow
    /// one wait apart, then the coin image, three particle bursts, the coin explosion and the coin
    /// counters. It ends by saving again.
    /// </summary>
    private IEnumerator AnimRoutine()
    {
        Debug.LogError(playerIndex);
        Debug.LogError(opponentIndex);
        yield return Waitings.WAIT_POINT_FIVE;
        winnerHolder.SetTrigger(ENTRY);
        loserHolder.SetTrigger(ENTRY);

        yield return Waitings.WAIT_ONE;
        winnerImageAnim.gameObject.SetActive(true);
        winnerImage3D.gameObject.SetActive(true);
        yield return Waitings.WAIT_ONE;
        winnerImageAnim.SetTrigger(ENTRY);
        winnerImage3D.SetTrigger(ENTRY);

        yield return Waitings.WAIT_POINT_THREE;
        ShowWinner();

        yield return Waitings.WAIT_ONE;
        ShowLoser();

        yield return Waitings.WAIT_ONE_POINT_FIVE;
        coinImageAnim.gameObject.SetActive(true);

        yield return Waitings.WAIT_POINT_SEVEN;
        chotoStar.gameObject.SetActive(true);
        chotoStar.Play();

        singleStar.gameObject.SetActive(true);
        singleStar.Play();

        chotoCoin.gameObject.SetActive(true);
        chotoCoin.Play();

        coinParticle.Explosion();

        // The total counter runs down from 2000 to 0, and after the next wait the winner counter
        // runs up from 0 to 2000, whatever the match result.
        totalCoinTextEffect.StartTextEffect(2000, 0, TextEffectType.DECREASE);      //Not Real Effect
        yield return Waitings.WAIT_TWO;
        winnerCoinTextEffect.StartTextEffect(0, 2000, TextEffectType.INCREASE);     //TextEffect

        yield return Waitings.END_OF_FRAME;

        GameController.Controller().DataManager.SaveData();
    }


    private void AfterAdsAnim()
    {
        StartCoroutine(AfterAdAnimRoutine());
    }


    /// <summary>
    /// Started by the claim button; replays the three star and coin particle systems without the
    /// coin explosion or counters, then saves after the wait.
    /// </summary>
    private IEnumerator AfterAdAnimRoutine()
    {

        chotoStar.gameObject.SetActive(true);
        chotoStar.Play();

        singleStar.gameObject.SetActive(true);
        singleStar.Play();

        chotoCoin.gameObject.SetActive(true);
        chotoCoin.Play();

        yield return Waitings.WAIT_TWO;

        GameController.Controller().DataManager.SaveData();
    }


    #region Showing Character

    /// <summary>
    /// Hides every winner character, then shows the one at playerIndex and fires its "win" trigger.
    /// SetCustomizedPlayer receives true when this slot holds the local player, which happens on a
    /// win or a draw; on a loss the slot holds the opponent and false is passed.
    /// </summary>
    private void ShowWinner()
    {
        int index = playerIndex;

        DeselectAllWinnerCharacters();


        winnerCharactersHolder.gameObject.SetActive(true);

        playerRawImage.SetActive(true);
        // Throws if playerIndex is not below the array length, which is the holder's childCount -
        // 1.
        winnerCharacters[index].SetActive(true);

        if (info.playerWon)
        {
            winnerCharacters[index].GetComponent<Striker>().SetCustomizedPlayer(true);
        }
        else if (info.isDrawnMatch)
        {
            winnerCharacters[index].GetComponent<Striker>().SetCustomizedPlayer(true);
        }
        else
        {
            winnerCharacters[index].GetComponent<Striker>().SetCustomizedPlayer(false);
        }
        winnerCharactersAnimator[index].SetTrigger("win");
    }

    /// <summary>
    /// Mirror of ShowWinner for the loser slot, using opponentIndex and the "lose" trigger; true is
    /// passed only on a loss, when this slot holds the local player.
    /// </summary>
    private void ShowLoser()
    {
        int index = opponentIndex;

        DeselectAllLoserCharacters();

        loserCharacterHolder.gameObject.SetActive(true);

        opponentRawImage.SetActive(true);
        loserCharacters[index].SetActive(true);

        if (info.playerWon)
        {
            loserCharacters[index].GetComponent<Striker>().SetCustomizedPlayer(false);
        }
        else if (info.isDrawnMatch)
        {
            loserCharacters[index].GetComponent<Striker>().SetCustomizedPlayer(false);
        }
        else
        {
            loserCharacters[index].GetComponent<Striker>().SetCustomizedPlayer(true);
        }

        loserCharactersAnimator[index].SetTrigger("lose");
    }

    /// <summary>
    /// The loop bound equals the array length set in Start, so every collected character is hidden
    /// and the excluded last child is left alone.
    /// </summary>
    private void DeselectAllWinnerCharacters()
    {
        for (int i = 0; i < winnerCharactersHolder.childCount - 1; i++)
        {
            winnerCharacters[i].SetActive(false);
        }
    }

    private void DeselectAllLoserCharacters()
    {
        for (int i = 0; i < loserCharacterHolder.childCount - 1; i++)
        {
            loserCharacters[i].SetActive(false);
        }
    }
    #endregion

    #endregion

    #region BASED ON COIN COLLECT
    /// <summary>
    /// Public entry point that carries the sequence on into the button panel and chest animation;
    /// it does nothing once the claim button has been pressed.
    /// </summary>
    public void CoinReachOnDestination()
    {
        if (!isClaimButton)
            StartCoroutine(AninRoutineContinue());
    }


    #endregion

    #region ChestRelated
    /// <summary>
    /// Activates each chest particle object before calling Play, since a particle system on an
    /// inactive GameObject does not play.
    /// </summary>
    public void ChestCreateCall()
    {
        winnerChestChotoStar.gameObject.SetActive(true);
        winnerChestChotoStar.Play();

        winnerChestSingleStar.gameObject.SetActive(true);
        winnerChestSingleStar.Play();
    }

    public void ChestNumberIncreaseCall()
    {

    }

    /// <summary>
    /// Activates and plays the full-screen star particles.
    /// </summary>
    public void WinnerFallCall()
    {
        singleStarFullScreen.gameObject.SetActive(true);
        singleStarFullScreen.Play();
    }

    #endregion

    /// <summary>
    /// Sends the coin image out, brings in the button panel and, outside tournaments only, the
    /// winner text and the chest swap.
    /// </summary>
    private IEnumerator AninRoutineContinue()
    {
        yield return Waitings.WAIT_POINT_FIVE;
        coinImageAnim.SetTrigger(EXIT);

        yield return Waitings.WAIT_POINT_FIVE;
        buttonPanel.SetTrigger(ENTRY);

        yield return Waitings.WAIT_ONE;
        if (!GameController.Controller().IsTournamentMatch)
        {
            winnerTextAnimator.SetTrigger(ENTRY);

            yield return Waitings.WAIT_POINT_SEVEN;
            // The chest leaves with EXIT before SetChestImage changes its sprite and comes back
            // with ENTRY, so the new sprite appears on re-entry.
            winnerChestAnim.SetTrigger(EXIT);

            yield return Waitings.WAIT_POINT_SEVEN;
            SetChestImage();
            winnerChestAnim.SetTrigger(ENTRY);
        }
    }

    /// <summary>
    /// Picks the chest sprite from the winner's winning streak. On a win this is the local player's
    /// streak, already raised in UpdateInfo; on a loss it is the bot's or the networked opponent's.
    /// On a draw the sprite is left as it was.
    /// </summary>
    private void SetChestImage()
    {
        if (info.playerWon)
        {
            winnerChestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(GameController.Controller().DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak().ChestType);
        }
        else if (info.isDrawnMatch)
        {
            return;
        }
        else
        {
            if (GameController.Controller().IsBotMatch)
            {
                winnerChestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(GameController.Controller().DataManager.GetRandomBot().botPlayerData.winningStreak.GetChestBasedOnWinningStreak().ChestType);
            }
            else
            {
                winnerChestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(GamesparksManager.SparkManager().GetOpponentData().winningStreak.GetChestBasedOnWinningStreak().ChestType);
            }
        }
    }

    /// <summary>
    /// Reports quest progress on every call: runs scored, info.wicketBot wickets and one PvP match
    /// played. One PvP win is added only when playerWon is set. The parameter hides the info field,
    /// so the method works on the value passed in.
    /// </summary>
    private void QuestCkeck(EndPanelInfo info)
    {
        GameController.Controller().DataManager.EventManager.EventCompleted(CoreData.Event.SCORE_RUNS, info.playerRuns);
        GameController.Controller().DataManager.EventManager.EventCompleted(CoreData.Event.TAKING_WICKETS, info.wicketBot);

        if (info.playerWon)
        {
            GameController.Controller().DataManager.EventManager.EventCompleted(CoreData.Event.WIN_PVP_MATCH, 1);
        }
        GameController.Controller().DataManager.EventManager.EventCompleted(CoreData.Event.PLAY_PVP_MATCH, 1);
    }

    //For Bot Match
    public void UpdateInfoForBotMatch(EndPanelInfo info)
    {
        // Bot-match branch. It stores info, reports quests, then handles one of three outcomes.
        // Win: the local player takes the winner slot, the streak and daily pin rise, 2000 coins
        // are added, plus 20 Pechanium for ELITE. Draw: 1000 coins and no streak or trophy change.
        // Loss: the bot takes the winner slot, the streak resets and ELITE players get 10
        // Pechanium.
        this.info = info;
        Debug.LogError(playerIndex);
        Debug.LogError(opponentIndex);

        QuestCkeck(info);

        if (info.playerWon)
        {
            playerIndex = GameController.Controller().DataManager.GamePlayer.AvatarIndex;
            opponentIndex = GameController.Controller().DataManager.GetRandomBot().botPlayerData.avatarIndex;

            playerWinBack.SetActive(true);
            opponentLoseBack.SetActive(true);

            AvatarReset();
            AvatarPlayerWon();

            playerRunsTotal.text = info.playerRuns.ToString();
            // The runs label shows runs plus wickets while the total label shows info.playerRuns
            // alone; for 40 runs and 3 wickets the total reads 40 and the runs label 43.
            playerRuns.text = (info.playerRuns + info.playerWickets).ToString();
            playerOuts.text = info.playerWickets.ToString();
            playerName.text = GameController.Controller().DataManager.GamePlayer.Name;
            playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();

            GameController.Controller().DataManager.GamePlayer.WinningStreak.IncreaseWinningStreak();

            GameController.Controller().DataManager.DailyReward.IncreaseCollectedPin();

            int ws = GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue;
            Debug.LogError(ws.ToString() + " WINNING STRRRR");
            playerWinningStreak.text = GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue.ToString();


            opponentsRunsTotal.text = info.opponentsRuns.ToString();
            opponentsRuns.text = (info.opponentsRuns + info.wicketBot).ToString();
            opponentsOuts.text = info.wicketBot.ToString();
            opponentName.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName;
            opponentTrophy.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.trophy.TrophyAmount.ToString();
            opponentImage.sprite = GameController.Controller().DataManager.GetRandomBot().profilePicture;

            GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(2000);

            if (GameController.Controller().vipState == VIPState.ELITE)
            {
                GameController.Controller().DataManager.GamePlayer.Inventroy.AddPechanium(20);
            }

            Debug.Log("Goth Milk money: " + GameController.Controller().DataManager.GamePlayer.Inventroy.Coin);
            // In a tournament the local trophy total is left alone. The leaderboard matching
            // EnteredTournamentID ("TL" or "TL2") receives the tournament trophy count plus
            // WINNING_TROPHY_AMOUNT, and any other ID sends nothing. Outside tournaments the
            // amount is added to the player's trophies.
            if (GameController.Controller().IsTournamentMatch)
            {
                int trppppop = GameController.Controller().DataManager.GetPlayerTournamentTrophy();
                Debug.LogError(trppppop);
                if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL")
                {
                    GamesparksManager.SparkManager().SendTournamentLeaderboardData(trppppop + GameController.Controller().WINNING_TROPHY_AMOUNT);
                }

                if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL2")
                {
                    GamesparksManager.SparkManager().SendTournamentLeaderboard2Data(trppppop + GameController.Controller().WINNING_TROPHY_AMOUNT);
                }
            }
            else
            {
                GameController.Controller().DataManager.GamePlayer.Trophy.IncreaseTrophyAmount(GameController.Controller().WINNING_TROPHY_AMOUNT);
            }
            // Read after the change, so outside tournaments it shows the raised total, and in a
            // tournament the unchanged one.
            playerTrophy.text = GameController.Controller().DataManager.GamePlayer.Trophy.TrophyAmount.ToString();

        }
        else if (info.isDrawnMatch)
        {
            playerIndex = GameController.Controller().DataManager.GamePlayer.AvatarIndex;
            opponentIndex = GameController.Controller().DataManager.GetRandomBot().botPlayerData.avatarIndex;

            playerWinBack.SetActive(true);
            opponentLoseBack.SetActive(true);

            playerRunsTotal.text = info.playerRuns.ToString();
            playerRuns.text = (info.playerRuns + info.playerWickets).ToString();
            playerOuts.text = info.playerWickets.ToString();
            playerName.text = GameController.Controller().DataManager.GamePlayer.Name;
            playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();


            opponentsRunsTotal.text = info.opponentsRuns.ToString();
            opponentsRuns.text = (info.opponentsRuns + info.wicketBot).ToString();
            opponentsOuts.text = info.wicketBot.ToString();
            opponentName.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName;
            opponentImage.sprite = GameController.Controller().DataManager.GetRandomBot().profilePicture;


            GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(1000);

            playerTrophy.text = GameController.Controller().DataManager.GamePlayer.Trophy.TrophyAmount.ToString();
            opponentTrophy.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.trophy.TrophyAmount.ToString();

        }
        else
        {
            // On a loss the indices swap: the bot's avatar goes to the winner slot and the local
            // player's to the loser slot, matching the swapped panel data below.
            opponentIndex = GameController.Controller().DataManager.GamePlayer.AvatarIndex;
            playerIndex = GameController.Controller().DataManager.GetRandomBot().botPlayerData.avatarIndex;

            playerLoseBack.SetActive(true);
            opponentWinBack.SetActive(true);

            AvatarReset();
            AvatarOpponentWon();

            // The player labels now carry the bot's score and identity, and the opponent labels
            // further down carry the local player's.
            playerRunsTotal.text = info.opponentsRuns.ToString();
            playerRuns.text = (info.opponentsRuns + info.wicketBot).ToString();
            playerOuts.text = info.wicketBot.ToString();
            playerName.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName;
            playerImage.sprite = GameController.Controller().DataManager.GetRandomBot().profilePicture;

            GameController.Controller().DataManager.GamePlayer.WinningStreak.ResetWinningStreak();
            Debug.LogError(GameController.Controller().DataManager.GetRandomBot().botPlayerData.winningStreak.WinningStreakValue + " WINNING STRRRR");
            playerWinningStreak.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.winningStreak.WinningStreakValue.ToString();

            playerTrophy.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.trophy.TrophyAmount.ToString();


            opponentsRunsTotal.text = info.playerRuns.ToString();
            opponentsRuns.text = (info.playerRuns + info.playerWickets).ToString();
            opponentsOuts.text = info.playerWickets.ToString();
            opponentName.text = GameController.Controller().DataManager.GamePlayer.Name;
            opponentImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();

            Debug.LogError(playerIndex + " PLYAER INDEX");
            Debug.LogError(opponentIndex + " OPPO INDEX");

            if (GameController.Controller().vipState == VIPState.ELITE)
            {
                GameController.Controller().DataManager.GamePlayer.Inventroy.AddPechanium(10);
            }

            if (GameController.Controller().IsTournamentMatch)
            {
                int trppppop = GameController.Controller().DataManager.GetPlayerTournamentTrophy();
                Debug.LogError(trppppop);
                int trop = trppppop - GameController.Controller().LOSING_TROPHY_AMOUNT;
                Debug.LogError(trop);
                // Tournament trophies are floored at 0 before sending; with a stored count of 5
                // and a LOSING_TROPHY_AMOUNT of 8, trop becomes -3 and 0 is sent.
                if (trop <= 0)
                    trop = 0;

                if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL")
                {
                    GamesparksManager.SparkManager().SendTournamentLeaderboardData(trop);
                }

                if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL2")
                {
                    GamesparksManager.SparkManager().SendTournamentLeaderboard2Data(trop);
                }
            }
            else
            {
                GameController.Controller().DataManager.GamePlayer.Trophy.DecreseTrophyAmount(GameController.Controller().LOSING_TROPHY_AMOUNT);
            }
            opponentTrophy.text = GameController.Controller().DataManager.GamePlayer.Trophy.TrophyAmount.ToString();
        }
    }


    //For Normal Match
    public void UpdateInfoForNormalMatch(EndPanelInfo info)
    {
        // Networked branch. Names, scores and the opponent's avatar come from GamesparksManager
        // and FirebaseManager rather than from info, while info still picks the outcome and drives
        // the quests. Rewards, streak and trophy rules match the bot branch.
        this.info = info;
        QuestCkeck(info);

        Debug.LogError(info.playerRuns + " P   " + info.opponentsRuns + "   O" );
        AnalyticsManager.Controller().PvpMatchEnd();

        if (info.playerWon)
        {
            playerIndex = GameController.Controller().DataManager.GamePlayer.AvatarIndex;
            opponentIndex = GamesparksManager.SparkManager().GetOpponentData().avatarIndex;

            AvatarReset();
            AvatarPlayerWon();
            PlayerWinDataSet(info);
            OpponentLoseDataSet(info);

            GameController.Controller().DataManager.GamePlayer.WinningStreak.IncreaseWinningStreak();

            GameController.Controller().DataManager.DailyReward.IncreaseCollectedPin();

            playerWinningStreak.text = GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue.ToString();

            // IsCreateFirebaseDatabase decides which Firebase record belongs to the local player:
            // when true, playerData is the local player and opponentData the other side; when
            // false the two swap. Each block puts the winner's numbers in the player labels.
            if (GamesparksManager.SparkManager().IsCreateFirebaseDatabase())
            {
                // The total is score minus wickets, floored at 0 by CheckForMinusRun; for a score
                // of 43 with 3 wickets the total reads 40 and the runs label 43.
                playerRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.playerData.playerScore - FirebaseManager.Controller().RetriveData.playerData.wicket).ToString();
                playerRuns.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
                playerOuts.text = FirebaseManager.Controller().RetriveData.playerData.wicket.ToString();

                opponentsRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.opponentData.playerScore - FirebaseManager.Controller().RetriveData.opponentData.wicket).ToString();
                opponentsRuns.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
                opponentsOuts.text = FirebaseManager.Controller().RetriveData.opponentData.wicket.ToString();
            }
            else
            {
                opponentsRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.playerData.playerScore - FirebaseManager.Controller().RetriveData.playerData.wicket).ToString();
                opponentsRuns.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
                opponentsOuts.text = FirebaseManager.Controller().RetriveData.playerData.wicket.ToString();

                playerRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.opponentData.playerScore - FirebaseManager.Controller().RetriveData.opponentData.wicket).ToString();
                playerRuns.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
                playerOuts.text = FirebaseManager.Controller().RetriveData.opponentData.wicket.ToString();
            }

            GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(2000);

            if (GameController.Controller().vipState == VIPState.ELITE)
            {
                GameController.Controller().DataManager.GamePlayer.Inventroy.AddPechanium(20);
            }

            Debug.Log("Goth Milk money: " + GameController.Controller().DataManager.GamePlayer.Inventroy.Coin);

            if (GameController.Controller().IsTournamentMatch)
            {
                int trppppop = GameController.Controller().DataManager.GetPlayerTournamentTrophy();

                if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL")
                {
                    GamesparksManager.SparkManager().SendTournamentLeaderboardData(trppppop + GameController.Controller().WINNING_TROPHY_AMOUNT);
                }

                if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL2")
                {
                    GamesparksManager.SparkManager().SendTournamentLeaderboard2Data(trppppop + GameController.Controller().WINNING_TROPHY_AMOUNT);
                }
            }
            else
            {
                GameController.Controller().DataManager.GamePlayer.Trophy.IncreaseTrophyAmount(GameController.Controller().WINNING_TROPHY_AMOUNT);
            }
            playerTrophy.text = GameController.Controller().DataManager.GamePlayer.Trophy.TrophyAmount.ToString();

            // The opponent's label is computed locally as their fetched count minus
            // LOSING_TROPHY_AMOUNT, so 120 fetched with an amount of 10 shows 110; nothing is
            // written back for them.
            opponentTrophy.text = (GamesparksManager.SparkManager().GetOpponentData().trophy.TrophyAmount - GameController.Controller().LOSING_TROPHY_AMOUNT).ToString();

        }
        else if (info.isDrawnMatch)
        {
            playerIndex = GameController.Controller().DataManager.GamePlayer.AvatarIndex;
            opponentIndex = GamesparksManager.SparkManager().GetOpponentData().avatarIndex;

            if (GamesparksManager.SparkManager().IsCreateFirebaseDatabase())
            {
                playerRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.playerData.playerScore - FirebaseManager.Controller().RetriveData.playerData.wicket).ToString();
                playerRuns.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
                playerOuts.text = FirebaseManager.Controller().RetriveData.playerData.wicket.ToString();

                opponentsRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.opponentData.playerScore - FirebaseManager.Controller().RetriveData.opponentData.wicket).ToString();
                opponentsRuns.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
                opponentsOuts.text = FirebaseManager.Controller().RetriveData.opponentData.wicket.ToString();
            }
            else
            {
                opponentsRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.playerData.playerScore - FirebaseManager.Controller().RetriveData.playerData.wicket).ToString();
                opponentsRuns.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
                opponentsOuts.text = FirebaseManager.Controller().RetriveData.playerData.wicket.ToString();

                playerRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.opponentData.playerScore - FirebaseManager.Controller().RetriveData.opponentData.wicket).ToString();
                playerRuns.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
                playerOuts.text = FirebaseManager.Controller().RetriveData.opponentData.wicket.ToString();
            }

            GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(1000);
            playerTrophy.text = GameController.Controller().DataManager.GamePlayer.Trophy.TrophyAmount.ToString();
            // On a draw both trophy labels show unchanged counts, and no streak, trophy or
            // Pechanium change is made.
            opponentTrophy.text = GamesparksManager.SparkManager().GetOpponentData().trophy.TrophyAmount.ToString();
        }
        else
        {
            opponentIndex = GameController.Controller().DataManager.GamePlayer.AvatarIndex;
            playerIndex = GamesparksManager.SparkManager().GetOpponentData().avatarIndex;

            AvatarReset();
            AvatarOpponentWon();

            GameController.Controller().DataManager.GamePlayer.WinningStreak.ResetWinningStreak();
            // Adds one to the opponent's fetched streak so the shown value includes this win.
            playerWinningStreak.text = (GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue + 1).ToString();

            // The local player sits in the loser slot here, so when the flag is true playerData
            // fills the opponents labels and opponentData the player labels.
            if (GamesparksManager.SparkManager().IsCreateFirebaseDatabase())
            {
                opponentsRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.playerData.playerScore - FirebaseManager.Controller().RetriveData.playerData.wicket).ToString();
                opponentsRuns.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
                opponentsOuts.text = FirebaseManager.Controller().RetriveData.playerData.wicket.ToString();

                playerRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.opponentData.playerScore - FirebaseManager.Controller().RetriveData.opponentData.wicket).ToString();
                playerRuns.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
                playerOuts.text = FirebaseManager.Controller().RetriveData.opponentData.wicket.ToString();
            }
            else
            {
                playerRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.playerData.playerScore - FirebaseManager.Controller().RetriveData.playerData.wicket).ToString();
                playerRuns.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
                playerOuts.text = FirebaseManager.Controller().RetriveData.playerData.wicket.ToString();

                opponentsRunsTotal.text = CheckForMinusRun(FirebaseManager.Controller().RetriveData.opponentData.playerScore - FirebaseManager.Controller().RetriveData.opponentData.wicket).ToString();
                opponentsRuns.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
                opponentsOuts.text = FirebaseManager.Controller().RetriveData.opponentData.wicket.ToString();
            }


            // Names and pictures are swapped to match: the opponent's go in the player (winner)
            // fields and the local player's in the opponent fields.
            PlayerLoseDataSet(info);
            OpponentWinDataSet(info);

            if (GameController.Controller().vipState == VIPState.ELITE)
            {
                GameController.Controller().DataManager.GamePlayer.Inventroy.AddPechanium(10);
            }

            if (GameController.Controller().IsTournamentMatch)
            {
                int trppppop = GameController.Controller().DataManager.GetPlayerTournamentTrophy();
                int trop = trppppop - GameController.Controller().LOSING_TROPHY_AMOUNT;

                if (trop <= 0)
                    trop = 0;

                if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL")
                {
                    GamesparksManager.SparkManager().SendTournamentLeaderboardData(trop);
                }

                if (GameController.Controller().DataManager.GamePlayer.EnteredTournamentID == "TL2")
                {
                    GamesparksManager.SparkManager().SendTournamentLeaderboard2Data(trop);
                }
            }
            else
            {
                GameController.Controller().DataManager.GamePlayer.Trophy.DecreseTrophyAmount(GameController.Controller().LOSING_TROPHY_AMOUNT);
            }
            // The opponent's trophies are shown with WINNING_TROPHY_AMOUNT added. The local label
            // reads the stored total after the decrease above, which stays unchanged in a
            // tournament.
            playerTrophy.text = (GamesparksManager.SparkManager().GetOpponentData().trophy.TrophyAmount + GameController.Controller().WINNING_TROPHY_AMOUNT).ToString();

            opponentTrophy.text = GameController.Controller().DataManager.GamePlayer.Trophy.TrophyAmount.ToString();

        }
    }

    /// <summary>
    /// Puts the local player's name and picture in the winner-slot fields; the info parameter is
    /// not read, and the same holds for the three setters below.
    /// </summary>
    private void PlayerWinDataSet(EndPanelInfo info)
    {
        playerName.text = GameController.Controller().DataManager.GamePlayer.Name;

        playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
    }

    /// <summary>
    /// Puts the local player's name and picture in the loser-slot fields, used when the opponent
    /// won.
    /// </summary>
    private void PlayerLoseDataSet(EndPanelInfo info)
    {
        opponentName.text = GameController.Controller().DataManager.GamePlayer.Name;

        opponentImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
    }

    /// <summary>
    /// Puts the networked opponent's name and picture in the winner-slot fields.
    /// </summary>
    private void OpponentWinDataSet(EndPanelInfo info)
    {
        playerName.text = GamesparksManager.SparkManager().GetOpponentData().playerName;
        playerImage.sprite = FacebookManager.Controller().GetOtherPlayerFBProfilePicture();
    }

    /// <summary>
    /// Puts the networked opponent's name and picture in the loser-slot fields.
    /// </summary>
    private void OpponentLoseDataSet(EndPanelInfo info)
    {
        opponentName.text = GamesparksManager.SparkManager().GetOpponentData().playerName;
        opponentImage.sprite = FacebookManager.Controller().GetOtherPlayerFBProfilePicture();
    }



    #region AVATAR RELATED
    /// <summary>
    /// Hides all four avatar boxes; the UpdateInfo methods call it before applying one of the two
    /// layouts below.
    /// </summary>
    private void AvatarReset()
    {
        playerAvatarBox1.SetActive(false);
        playerAvatarBox2.SetActive(false);
        opponentAvatarBox1.SetActive(false);
        opponentAvatarBox2.SetActive(false);
    }

    /// <summary>
    /// Box 1 marks the slot that holds the local player and box 2 the other one; on a win the local
    /// player is in the player slot.
    /// </summary>
    private void AvatarPlayerWon()
    {
        playerAvatarBox1.SetActive(true);
        playerAvatarBox2.SetActive(false);
        opponentAvatarBox1.SetActive(false);
        opponentAvatarBox2.SetActive(true);
    }

    /// <summary>
    /// Reverse layout for a loss, when the local player's data sits in the opponent slot.
    /// </summary>
    private void AvatarOpponentWon()
    {
        playerAvatarBox1.SetActive(false);
        playerAvatarBox2.SetActive(true);
        opponentAvatarBox1.SetActive(true);
        opponentAvatarBox2.SetActive(false);
    }
    #endregion


    /// <summary>
    /// The back key takes the same exit path as the main menu button.
    /// </summary>
    public void BackPressed()
    {
        MainMenuButtonFunction();
    }

    /// <summary>
    /// Reward callback: hides the watch panel, shows the claim button and logs the ad under
    /// "Match_End".
    /// </summary>
    public void VideoCompleted()
    {
        watchPanel.SetActive(false);
        claimButton.gameObject.SetActive(true);
        AnalyticsManager.Controller().AdAnalysis("Match_End");
    }

    /// <summary>
    /// When the app loses focus, the win flag is recorded by the same rules as
    /// MainMenuButtonFunction and data is saved locally and to the server, without resetting the
    /// managers or leaving the scene.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            Debug.LogError("This is called.");

            if (!GameController.Controller().IsTournamentMatch)
            {
                if (GameController.Controller().IsBotMatch)
                {
                    GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = GameController.Controller().GetEndPanelInfo().playerWon;
                }
                else
                {
                    GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = GamesparksManager.SparkManager().IsWonTheGame();
                }
            }
            else
            {
                GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = false;
            }
            GameController.Controller().DataManager.ServerGamePlayerDataSave();
            GameController.Controller().DataManager.SaveData();
        }
    }

    /// <summary>
    /// Repeats the manager and flag resets of MainMenuButtonFunction, so they are cleared however
    /// this object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        GamesparksManager.SparkManager().Reset();
        FirebaseManager.Controller().Reset();
        GameController.Controller().IsBotMatch = false;
        GameController.Controller().IsPVP = false;
        GameController.Controller().IsSpecialShotAvailable = false;
    }

    /// <summary>
    /// Clamps a run count at 0: 12 stays 12, -3 becomes 0.
    /// </summary>
    private int CheckForMinusRun(int run)
    {
        if (run >= 0)
            return run;
        else
            return 0;
    }

}
