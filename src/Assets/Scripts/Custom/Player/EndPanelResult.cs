/*
 * Builds and animates the end-of-match results panel for both bot matches and networked matches.
 * On Start it fills names, pictures, run totals and streak chest rows from the stored end-panel
 * info, decides whether a streak chest is earned, then starts a timed coroutine that reveals the
 * result, particles, prize panel and buttons in sequence. The winner is always written into the
 * "player" fields and the loser into the "opponent" fields, so on a loss the local player appears
 * on the opponent side. Button listeners send a friend request, quit, or record the result and
 * reset match state before returning home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks;
using TMPro;

/// <summary>
/// Unity component; Awake must run before Start because Start and several helpers use the cached
/// gameController.
/// </summary>
public class EndPanelResult : MonoBehaviour
{
    public GameObject winGO;
    public GameObject loseGO;
    public GameObject drawnGO;

    public GameObject playerRay;
    public GameObject playerRayAlpha;

    public GameObject opponentRay;
    public GameObject opponentRayAlpha;

    public GameObject playerAvatarBox1;
    public GameObject playerAvatarBox2;
    public GameObject opponentAvatarBox1;
    public GameObject opponentAvatarBox2;

    [Header("Player Info")]

    public Image playerImage;
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI playerRuns;
    public TextMeshProUGUI playerTrophy;
    public TextMeshProUGUI playerWinningStreak;
    /// <summary>
    /// Chest slots for whichever side is shown as the winner; index i shows the chest for streak i
    /// + 1, so it needs at least as many entries as the largest streak drawn into it.
    /// </summary>
    public List<ChestSpriteController> playerChestItemList;
    public GameObject playerWinShadow;

    [Header("Opponent Info")]
    public Image opponentImage;
    public TextMeshProUGUI opponentName;
    public TextMeshProUGUI opponentsRuns;
    public TextMeshProUGUI opponentTrophy;
    public TextMeshProUGUI opponentWinningStreak;
    /// <summary>
    /// Chest slots for the side shown as the loser, indexed the same way as playerChestItemList.
    /// </summary>
    public List<ChestSpriteController> opponentChestItemList;
    public GameObject opponentWinShadow;

    public GameObject looseImage;
    public TextMeshProUGUI coinsEarned;

    GameController gameController;

    [Space()]
    public Button mainMenu;
    public Button quitButton;
    public Button addFriendButton;
    public Image coinPatilImage;
    public Sprite patilBlank;

    /// <summary>
    /// opponentWv is written by PlayerLoseChestSet with the local player's streak, not the
    /// opponent's.
    /// </summary>
    int playerWv, opponentWv;
    #region Anima
    [Header("Animations")]

    public Animator drawRayAnim;
    public Animator playerRayAnim;
    public Animator opponentRayAnim;
    public Animator playerPanelAnim;
    public Animator prizePanel;
    public Animator buttonPanel;

    public CoinParticle coinParticle;

    /// <summary>
    /// Hashed once so SetTrigger takes an int ID instead of hashing the string on every call.
    /// </summary>
    readonly int ANIM_ENTRY = Animator.StringToHash("Entry");
    readonly int ANIM_EXIT = Animator.StringToHash("Exit");


    public Animator flyingChestAnim;
    public Image flyingChestImage;
    /// <summary>
    /// Set in Start by the streak checks and read by FlyingChestAnim; a flag no check assigns keeps
    /// its previous value.
    /// </summary>
    public bool isPlayerGetStreakChest, isOpponentGetStreakChest;

    #endregion
    [Header("Temp")]
    public GameObject rayBack, rayFront;
    public ParticleSystem playerProfileParticle;
    public ParticleSystem chotoStar, singleStar;

    void Awake()
    {
        // Cached here so Start and later methods can use it without looking the controller up
        // again.
        gameController = GameController.Controller();
    }

    /// <summary>
    /// Returns fixed sample data: a win by 24 runs to 20 with 1000 coins earned.
    /// </summary>
    EndPanelInfo TestData()
    {
        return new EndPanelInfo
        {
            coinsEarned = 1000,
            isDrawnMatch = false,
            opponentsRuns = 20,
            playerRuns = 24,
            playerWon = true
        };
    }



    /// <summary>
    /// Fill the panel before MainCoroutine starts so the texts and chest rows are already set when
    /// the entry animations play.
    /// </summary>
    void Start()
    {
        // Bot matches take the opponent from GetRandomBot; other matches take it from
        // GetOpponentData on the GameSparks manager.
        if(GameController.Controller().IsBotMatch)
        {
            UpdateInfoForBotMatch(GameController.Controller().GetEndPanelInfo());
            CheckIfPlayerGetTheChestFromHigherStreakBot();
        }
        else
        {
            UpdateInfoForNormalMatch(gameController.GetEndPanelInfo());
            CheckIfPlayerGetTheChestFromHigherStreak();
        }
        StartCoroutine(MainCoroutine(gameController.GetEndPanelInfo()));
        addFriendButton.onClick.AddListener(()=>
        {
            GamesparksManager.SparkManager().SendFriendRequest(GamesparksManager.SparkManager().GetOpponentData()._id);
        });
        // Copies the win flag into the misc game data before the manager Reset calls run. It then
        // clears the bot, PvP and special-shot flags so the next match starts without them, and
        // loads the home scene.
        mainMenu.onClick.AddListener(() =>
        {
            if (GameController.Controller().IsBotMatch)
            {
                GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = GameController.Controller().GetEndPanelInfo().playerWon;
            }
            else
            {
                GameController.Controller().DataManager.GetMiscGameData.IsWonCurrentGame = GamesparksManager.SparkManager().IsWonTheGame();
            }
            GamesparksManager.SparkManager().Reset();
            FirebaseManager.Controller().Reset();
            GameController.Controller().IsBotMatch = false;
            GameController.Controller().IsPVP = false;
            gameController.IsSpecialShotAvailable = false;
            gameController.GoToHomeScene();
        });
        quitButton.onClick.AddListener(() =>
        {
            Application.Quit();
        });
    }

    public void CoinSetDone()
    {
        Debug.Log("Done");
    }

    /// <summary>
    /// Reveal sequence driven by the Waitings yield instructions. It slides in the player panel,
    /// shows exactly one of win, draw or lose (win is checked first), starts the rays and profile
    /// particles, and shows the prize panel. It then plays the stars and coin burst, blanks the
    /// coin image, hides the prize panel and finally brings in the buttons.
    /// </summary>
    IEnumerator MainCoroutine(EndPanelInfo info)
    {
        yield return Waitings.WAIT_POINT_FIVE;
        playerPanelAnim.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        // A result that sets both playerWon and isDrawnMatch shows only the win object.
        if (info.playerWon)
        {
            winGO.SetActive(true);
        }
        else if (info.isDrawnMatch)
        {
            drawnGO.SetActive(true);
        }
        else
        {
            loseGO.SetActive(true);
        }
        yield return Waitings.WAIT_ONE;
        rayBack.SetActive(true);
        rayFront.SetActive(true);
        playerProfileParticle.gameObject.SetActive(true);
        playerProfileParticle.Play();
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        looseImage.SetActive(true);
        yield return Waitings.WAIT_ONE;
        coinPatilImage.gameObject.SetActive(true);
        prizePanel.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        chotoStar.gameObject.SetActive(true);
        singleStar.gameObject.SetActive(true);
        chotoStar.Play();
        singleStar.Play();

        coinParticle.Explosion();
        yield return Waitings.WAIT_ONE;
        // Swapped to the blank sprite one wait after the coin explosion starts.
        coinPatilImage.sprite = patilBlank;

        yield return Waitings.WAIT_THREE;
        // The extra end-of-frame wait makes the Exit trigger fire at the start of a fresh frame
        // after the long wait.
        yield return Waitings.END_OF_FRAME;
        prizePanel.SetTrigger(ANIM_EXIT);

        yield return Waitings.WAIT_POINT_THREE;
        buttonPanel.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_ONE;
    }

    /// <summary>
    /// Shows the flying chest for each flag that is set, pausing after each. If both are set, the
    /// second chest replaces the sprite of the first on the same animator.
    /// </summary>
    IEnumerator FlyingChestAnim()
    {
        yield return Waitings.END_OF_FRAME;
        if(isPlayerGetStreakChest)
        {
            // Player branch uses the opponent's streak plus one, the chest the opponent's next win
            // would have reached.
            var chest = gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue + 1);
            flyingChestAnim.gameObject.SetActive(true);
            flyingChestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chest.ChestType);
            flyingChestAnim.SetTrigger(ANIM_ENTRY);
            yield return Waitings.WAIT_ONE_POINT_FIVE;
        }


        if(isOpponentGetStreakChest)
        {
            // Opponent branch uses the local player's streak plus one.
            var chest = gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(gameController.DataManager.GamePlayer.WinningStreak.WinningStreakValue + 1);
            flyingChestAnim.gameObject.SetActive(true);
            flyingChestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chest.ChestType);
            flyingChestAnim.SetTrigger(ANIM_ENTRY);
            yield return Waitings.WAIT_ONE_POINT_FIVE;
        }
        yield return Waitings.END_OF_FRAME;


    }

    /// <summary>
    /// Bot variant of the streak check; only the flag for the winning side is written. Example:
    /// player streak 2 beats a bot with streak 5, 2 &lt; 5, so isPlayerGetStreakChest is true. With
    /// equal streaks neither flag is set to true.
    /// </summary>
    void CheckIfPlayerGetTheChestFromHigherStreakBot()
    {
        if (gameController.GetEndPanelInfo().playerWon)
        {
            var ws = gameController.DataManager.GamePlayer.WinningStreak.WinningStreakValue;
            // GetRandomBot is called again here rather than passed in, so this relies on it
            // returning the same bot that the panel texts used.
            var opponent = GameController.Controller().DataManager.GetRandomBot();

            if (ws < opponent.botPlayerData.winningStreak.WinningStreakValue)
            {
                isPlayerGetStreakChest = true;
            }
            else
            {
                isPlayerGetStreakChest = false;
            }
        }
        else
        {
            var opponent = GameController.Controller().DataManager.GetRandomBot();
            int ows = opponent.botPlayerData.winningStreak.WinningStreakValue;
            int pws = gameController.DataManager.GamePlayer.WinningStreak.WinningStreakValue;
            if (ows < pws)
            {
                isOpponentGetStreakChest = true;
            }
            else
            {
                isOpponentGetStreakChest = false;
            }
        }
    }

    /// <summary>
    /// Networked variant of the same rule. The winner earns the flag only when the loser's streak
    /// was strictly higher; on a loss the opponent's streak is compared against the local player's.
    /// </summary>
    void CheckIfPlayerGetTheChestFromHigherStreak()
    {
        if (gameController.GetEndPanelInfo().playerWon)
        {
            var ws = gameController.DataManager.GamePlayer.WinningStreak.WinningStreakValue;

            if (ws < GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue)
            {
                isPlayerGetStreakChest = true;
            }
            else
            {
                isPlayerGetStreakChest = false;
            }
        }
        else
        {
            if (GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue < gameController.DataManager.GamePlayer.WinningStreak.WinningStreakValue)
            {
                isOpponentGetStreakChest = true;
            }
            else
            {
                isOpponentGetStreakChest = false;
            }
        }
    }

    /// <summary>
    /// Fills the panel for a bot match. On a win the local player goes in the player fields and the
    /// bot in the opponent fields. On a loss the two are swapped, including the run totals. On a
    /// draw both keep their own sides and only the draw ray plays, with no avatar or chest changes.
    /// </summary>
    public void UpdateInfoForBotMatch(EndPanelInfo info)
    {
        if (info.playerWon)
        {
            // Every box is hidden first so only the set chosen by AvatarPlayerWon or
            // AvatarOpponentWon stays visible.
            AvatarReset();
            AvatarPlayerWon();

            PlayerWinChestSet();
            OpponentLoseChestSetBot();

            playerRuns.text = info.playerRuns.ToString();
            playerName.text = GameController.Controller().DataManager.GamePlayer.Name;
            playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
            opponentsRuns.text = info.opponentsRuns.ToString();
            opponentName.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName;
            opponentImage.sprite = GameController.Controller().DataManager.GetRandomBot().profilePicture;
        }
        else if (info.isDrawnMatch)
        {
            drawRayAnim.gameObject.SetActive(true);
            drawRayAnim.SetTrigger("ray");
            playerRuns.text = info.playerRuns.ToString();
            playerName.text = GameController.Controller().DataManager.GamePlayer.Name;
            playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
            opponentsRuns.text = info.opponentsRuns.ToString();
            opponentName.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName;
            opponentImage.sprite = GameController.Controller().DataManager.GetRandomBot().profilePicture;
        }
        else
        {
            AvatarReset();
            AvatarOpponentWon();

            PlayerLoseChestSet();
            OpponentWinChestSetBot();
            // Loss branch: the bot's runs and identity fill the player side and the local player's
            // fill the opponent side.
            playerRuns.text = info.opponentsRuns.ToString();
            playerName.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName;
            playerImage.sprite = GameController.Controller().DataManager.GetRandomBot().profilePicture;
            opponentsRuns.text = info.playerRuns.ToString();
            opponentName.text = GameController.Controller().DataManager.GamePlayer.Name;
            opponentImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
        }
    }

    /// <summary>
    /// Fills the panel for a networked match and sets the coin text to "2000" on a win or "0" on a
    /// loss. The draw branch only sets the ray and run texts.
    /// </summary>
    public void UpdateInfoForNormalMatch(EndPanelInfo info)
    {

        // Logs the raw run totals, player first then opponent, before any swapping.
        Debug.LogError(info.playerRuns + " P   " + info.opponentsRuns + "   O");

        if (info.playerWon)
        {
            AvatarReset();
            AvatarPlayerWon();

            coinsEarned.text = "2000";
            PlayerWinDataSet(info);
            OpponentLoseDataSet(info);
            // Overwrites the run texts just set by the DataSet helpers. When
            // IsCreateFirebaseDatabase is false, the two info fields land the other way round.
            // Example: playerRuns 24 and opponentsRuns 20 give 24 vs 20 when true, 20 vs 24 when
            // false.
            if (GamesparksManager.SparkManager().IsCreateFirebaseDatabase())
            {
                playerRuns.text = info.playerRuns.ToString();
                opponentsRuns.text = info.opponentsRuns.ToString();
            }
            else
            {
                playerRuns.text = info.opponentsRuns.ToString();
                opponentsRuns.text = info.playerRuns.ToString();
            }
            PlayerWinChestSet();
            OpponentLoseChestSet();

        }
        else if (info.isDrawnMatch)
        {
            drawRayAnim.gameObject.SetActive(true);
            drawRayAnim.SetTrigger("ray");
            playerRuns.text = info.playerRuns.ToString();
            opponentsRuns.text = info.opponentsRuns.ToString();
        }
        else
        {
            AvatarReset();
            AvatarOpponentWon();

            coinsEarned.text = "0";
            PlayerLoseDataSet(info);
            OpponentWinDataSet(info);
            // Loss branch mirror of the swap above; with the flag true the opponent's runs go in
            // the player slot, which holds the winner.
            if (GamesparksManager.SparkManager().IsCreateFirebaseDatabase())
            {
                playerRuns.text = info.opponentsRuns.ToString();
                opponentsRuns.text = info.playerRuns.ToString();
            }
            else
            {
                playerRuns.text = info.playerRuns.ToString();
                opponentsRuns.text = info.opponentsRuns.ToString();
            }

            OpponentWinChestSet();
            PlayerLoseChestSet();
        }
    }

    /// <summary>
    /// The four DataSet helpers place one side's name, picture and runs; the Win helpers write the
    /// player-side fields and the Lose helpers write the opponent-side fields.
    /// </summary>
    void PlayerWinDataSet(EndPanelInfo info)
    {
        playerName.text = GameController.Controller().DataManager.GamePlayer.Name;
        playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
        playerRuns.text = info.playerRuns.ToString();
    }

    void PlayerLoseDataSet(EndPanelInfo info)
    {
        opponentName.text = GameController.Controller().DataManager.GamePlayer.Name;
        opponentImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
        opponentsRuns.text = info.playerRuns.ToString();
    }

    void OpponentWinDataSet(EndPanelInfo info)
    {
        playerName.text = GamesparksManager.SparkManager().GetOpponentData().playerName;
        playerImage.sprite = FacebookManager.Controller().GetOtherPlayerFBProfilePicture();
        playerRuns.text = info.opponentsRuns.ToString();
    }

    void OpponentLoseDataSet(EndPanelInfo info)
    {
        opponentName.text = GamesparksManager.SparkManager().GetOpponentData().playerName;
        opponentImage.sprite = FacebookManager.Controller().GetOtherPlayerFBProfilePicture();
        opponentsRuns.text = info.opponentsRuns.ToString();
    }

    /// <summary>
    /// Draws the local player's streak into the winner row. Example: streak 3 runs i = 0, 1, 2 and
    /// puts the chests for streaks 1, 2 and 3 into slots 0, 1 and 2. A streak of 0 leaves the row
    /// untouched.
    /// </summary>
    void PlayerWinChestSet()
    {
        var playerWinningStreak = GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue;
        Debug.Log("End Panel WV " +playerWinningStreak);
        for (int i = 0; i < playerWinningStreak; i++)
        {
            playerChestItemList[i].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(i + 1).ChestType));
        }
    }

    /// <summary>
    /// Draws the local player's streak into the loser row, since on a loss the local player is
    /// shown on the opponent side.
    /// </summary>
    void PlayerLoseChestSet()
    {
        opponentWv = GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue;
        Debug.Log("End Panel WV " + opponentWv);
        for (int i = 0; i < opponentWv; i++)
        {
            opponentChestItemList[i].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(i + 1).ChestType));
        }
    }

    /// <summary>
    /// Opponent's streak drawn into the winner row, used when the networked opponent won. The chest
    /// type still comes from the local player's GetChestBasedOnWinningStreak with the opponent's
    /// streak as the count.
    /// </summary>
    void OpponentWinChestSet()
    {
        var opponentWinningStreak = GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue;
        Debug.Log("End Panel WV " + opponentWinningStreak);
        for (int i = 0; i < opponentWinningStreak; i++)
        {
            playerChestItemList[i].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(i + 1).ChestType));
        }
    }

    /// <summary>
    /// Opponent's streak drawn into the loser row after a networked win by the local player.
    /// </summary>
    void OpponentLoseChestSet()
    {
        var opponentWinningStreak = GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue;
        Debug.Log("End Panel WV " +opponentWinningStreak);
        for (int i = 0; i < opponentWinningStreak; i++)
        {
            opponentChestItemList[i].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(i + 1).ChestType));
        }
    }

    /// <summary>
    /// Bot counterpart of OpponentLoseChestSet, reading the streak from GetRandomBot.
    /// </summary>
    void OpponentLoseChestSetBot()
    {
        var opponentWinningStreak = GameController.Controller().DataManager.GetRandomBot().botPlayerData.winningStreak.WinningStreakValue;
        Debug.Log("End Panel WV " +opponentWinningStreak);
        for (int i = 0; i < opponentWinningStreak; i++)
        {
            opponentChestItemList[i].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(i + 1).ChestType));
        }
    }

    /// <summary>
    /// Bot counterpart of OpponentWinChestSet, filling the winner row with the bot's streak.
    /// </summary>
    void OpponentWinChestSetBot()
    {
        var opponentWinningStreak = GameController.Controller().DataManager.GetRandomBot().botPlayerData.winningStreak.WinningStreakValue;
        Debug.Log("End Panel WV " + opponentWinningStreak);
        for (int i = 0; i < opponentWinningStreak; i++)
        {
            playerChestItemList[i].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(i + 1).ChestType));
        }
    }

    /// <summary>
    /// Raises the local player's streak, then redraws slot streak - 1 with the chest for the new
    /// streak and runs ChestAppear on slot streak. Example: 2 becomes 3, slot 2 gets the streak-3
    /// chest and slot 3 appears. The list therefore needs more than streak entries.
    /// </summary>
    IEnumerator PlayerWinChestIncrease()
    {
        yield return Waitings.END_OF_FRAME;
        GameController.Controller().DataManager.GamePlayer.WinningStreak.IncreaseWinningStreak();

        int streak = GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue;
        playerChestItemList[streak - 1].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(streak).ChestType));
        playerChestItemList[streak].ChestAppear();

    }

    /// <summary>
    /// Same as PlayerWinChestIncrease for the networked opponent, but the increment happens before
    /// the frame wait and writes straight into the opponent data's streak value.
    /// </summary>
    IEnumerator OpponentWinChestIncrease()
    {

        GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue += 1;
        yield return Waitings.END_OF_FRAME;

        int streak = GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue;
        playerChestItemList[streak - 1].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(streak).ChestType));
        playerChestItemList[streak].ChestAppear();
    }


    /// <summary>
    /// Vanishes the loser row from the highest filled slot down to slot 0, one slot per frame.
    /// </summary>
    IEnumerator PlayerLoseChestVanish()
    {
        yield return Waitings.END_OF_FRAME;

        int streak = GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue;
        for (int i = streak -1; i >=0; i--)
        {
            opponentChestItemList[i].ChestVanish();
            yield return Waitings.END_OF_FRAME;
        }
    }

    /// <summary>
    /// Like PlayerLoseChestVanish but for the opponent's streak, and all slots vanish in the same
    /// frame.
    /// </summary>
    IEnumerator OpponentLoseChestVanish()
    {
        yield return Waitings.END_OF_FRAME;

        int streak = GamesparksManager.SparkManager().GetOpponentData().winningStreak.WinningStreakValue;
        for (int i = streak - 1; i >= 0; i--)
        {
            opponentChestItemList[i].ChestVanish();
        }
    }

    /// <summary>
    /// Bot version of OpponentLoseChestVanish, using the bot's streak.
    /// </summary>
    IEnumerator BotLoseChestVanish()
    {
        yield return Waitings.END_OF_FRAME;
        var opponent = GameController.Controller().DataManager.GetRandomBot();
        int streak = opponent.botPlayerData.winningStreak.WinningStreakValue;
        for (int i = streak - 1; i >= 0; i--)
        {
            opponentChestItemList[i].ChestVanish();
        }
    }


    /// <summary>
    /// Adds one to the bot's streak, then looks the bot up again to read the new value. Unlike the
    /// other increase routines, it redraws and shows slot streak - 1. Example: 4 becomes 5, slot 4
    /// gets the streak-5 chest and appears.
    /// </summary>
    IEnumerator BotWinChestIncrease()
    {
        yield return Waitings.END_OF_FRAME;
        var opponent = GameController.Controller().DataManager.GetRandomBot();
        opponent.botPlayerData.winningStreak.WinningStreakValue += 1;


        var opponent1 = GameController.Controller().DataManager.GetRandomBot();
        int streak = opponent1.botPlayerData.winningStreak.WinningStreakValue;
        Debug.Log(streak + " Coll");
        playerChestItemList[streak - 1].ChestImageChanger(SpriteManager.Controller().GetChestSpriteFromList(gameController.DataManager.GamePlayer.WinningStreak.GetChestBasedOnWinningStreak(streak).ChestType));
        playerChestItemList[streak - 1].ChestAppear();
    }

    /// <summary>
    /// Hides all four avatar boxes so the win methods start from a known state.
    /// </summary>
    void AvatarReset()
    {
        playerAvatarBox1.SetActive(false);
        playerAvatarBox2.SetActive(false);
        opponentAvatarBox1.SetActive(false);
        opponentAvatarBox2.SetActive(false);
    }

    /// <summary>
    /// Plays the player-side ray and shadow, showing box 1 on the player side and box 2 on the
    /// opponent side.
    /// </summary>
    void AvatarPlayerWon()
    {
        playerRayAnim.gameObject.SetActive(true);
        playerRayAnim.SetTrigger("ray");
        playerWinShadow.SetActive(true);
        playerAvatarBox1.SetActive(true);
        playerAvatarBox2.SetActive(false);
        opponentAvatarBox1.SetActive(false);
        opponentAvatarBox2.SetActive(true);
    }

    /// <summary>
    /// Mirror of AvatarPlayerWon: plays the opponent-side ray and shadow, showing box 2 on the
    /// player side and box 1 on the opponent side.
    /// </summary>
    void AvatarOpponentWon()
    {
        opponentRayAnim.gameObject.SetActive(true);
        opponentRayAnim.SetTrigger("ray");
        opponentWinShadow.SetActive(true);
        playerAvatarBox1.SetActive(false);
        playerAvatarBox2.SetActive(true);
        opponentAvatarBox1.SetActive(true);
        opponentAvatarBox2.SetActive(false);
    }
}
