/*
 * Runs the quick-match end screen of a single-player game. Start logs the match end, fills the
 * league badge, name, banner and trophy count, and calls UpdateUI, which stores the EndPanelInfo
 * and records quick-match stats. AnimRoutine then plays the panel animations, fills one score item
 * per ball, grants the coin reward and shows an ad to users who are not ELITE. Through the
 * back-button subscription, back presses lead to the loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class EndPanelSinglePlayer : MonoBehaviour, IBackButtonSubscriber, IVideoUser
{
    public Button homeButton;
    public Button quitButton;
    public Animator MatchEndAnim;
    public AvatarInfo avaterInfo;
    public TextMeshProUGUI playerName;
    public Image playerImage;
    public Image leagueBadge;
    public TextMeshProUGUI leagueName;
    public TextMeshProUGUI trophyNumber;
    public Image leagueBanner;
    public TextMeshProUGUI totalRun;
    public TextMeshProUGUI[] quests;
    public TextMeshProUGUI[] ballRun;
    GameController gameController;
    SinglePlayerReward singlePlayerReward;
    public List<ScoreItem> scoreItem;
    public GameObject matchOverGo;
    public Animator profileAnimator;
    public Animator buttonAnimator;
    public Animator scorePanelAnimator;
    readonly int ANIM_ENTRY = Animator.StringToHash("Entry");
    /// <summary>
    /// Set by UpdateUI and read by AnimRoutine, so UpdateUI has to run before the score items are
    /// filled.
    /// </summary>
    EndPanelInfo info;
    public GameObject rewardGameobject;
    public ParticleSystem singleStar, chotoStar;

    private IAudioController audioController;

    void Awake()
    {
        // Used by AnimRoutine to turn each ball's runs into a reward value.
        singlePlayerReward = new SinglePlayerReward();
        audioController = AudioController.GetAudioController();
    }
    // Use this for initialization
    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        AnalyticsManager.Controller().QuickPlayEnd();
        gameController = GameController.Controller();
        MatchEndAnim.SetTrigger("ray");
        leagueBadge.sprite = SpriteManager.Controller().GetUserBadge(GameController.Controller().vipState);
        leagueName.text = GameController.Controller().DataManager.GetUserName(GameController.Controller().vipState);
        leagueBanner.sprite = SpriteManager.Controller().GetUserBanner(GameController.Controller().vipState);
        trophyNumber.text = GameController.Controller().DataManager.GamePlayer.Trophy.TrophyAmount.ToString();
        // Clears PVP and saves through DataManager before the scene changes to home.
        quitButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            GameController.Controller().IsPVP = false;
            GameController.Controller().DataManager.SaveData();
            gameController.GoToHomeScene();
        });
        // UpdateUI runs before the coroutine starts, because AnimRoutine reads the info field it
        // sets.
        UpdateUI(gameController.GetEndPanelInfo());
        StartCoroutine(AnimRoutine());
        BackButtonController.backController.AddSubscriber(this);
    }
    IEnumerator AnimRoutine()
    {
        audioController.PlayCommonSound(CommonSounds.SceneTransition);
        matchOverGo.SetActive(true);
        yield return Waitings.WAIT_POINT_FIVE;
        profileAnimator.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_ONE;
        scorePanelAnimator.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_ONE;
        // One score item is filled per frame, each indexed into info.runPerBall, so runPerBall
        // needs at least scoreItem.Count values; each item gets the reward for that ball's runs
        // and the runs themselves.
        for (int i = 0; i < scoreItem.Count; i++)
        {
            scoreItem[i].SetInfo(singlePlayerReward.GetRunReward(info.runPerBall[i]), info.runPerBall[i]);
            yield return Waitings.END_OF_FRAME;
        }
        yield return Waitings.WAIT_POINT_ONE;
        buttonAnimator.SetTrigger(ANIM_ENTRY);
        yield return Waitings.WAIT_POINT_SEVEN;
        AddReward();
        // ELITE users get no ad; any other state requests the quickmatch ad with this panel as the
        // video user.
        if (GameController.Controller().vipState == VIPState.ELITE)
        {
        }
        else
        {
            AdController.GetAdController().ShowAd(this,"quickmatch");
        }


    }

    private void UpdateUI(EndPanelInfo info)
    {
        this.info = info;
        totalRun.text = "Total Runs Scored: " + info.playerRuns.ToString();
        playerName.text = gameController.DataManager.GamePlayer.Name;
        playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
        GameController.Controller().DataManager.EventManager.EventCompleted(CoreData.Event.PLAY_QUICK_MATCH, 1);
        GameController.Controller().DataManager.GamePlayer.PlayerStats.IncreaseQuickMatch();
        GameController.Controller().DataManager.GamePlayer.PlayerStats.UpdateTotalQuickRun(info.playerRuns);
        // The high score and its time are stored only when IsQuickHighScore accepts the new total,
        // which happens after the total run count has been updated.
        if (GameController.Controller().DataManager.GamePlayer.PlayerStats.IsQuickHighScore(info.playerRuns))
        {
            GameController.Controller().DataManager.GamePlayer.PlayerStats.SetQuickHighScoreAndTime(info.playerRuns);
        }

    }

    /// <summary>
    /// A back press leads to the loading scene, while the quit button leads to the home scene.
    /// </summary>
    public void BackPressed()
    {
        GameController.Controller().IsPVP = false;
        gameController.GoToLoadingScene();
    }
    /// <summary>
    /// No action is taken when the ad video completes.
    /// </summary>
    public void VideoCompleted()
    {
    }

    /// <summary>
    /// Each call adds 300 coins and saves the player; AnimRoutine calls it once, after the button
    /// animation.
    /// </summary>
    public void AddReward()
    {
        singleStar.gameObject.SetActive(true);
        chotoStar.gameObject.SetActive(true);
        singleStar.Play();
        chotoStar.Play();


        rewardGameobject.SetActive(true);
        GameController.Controller().DataManager.GamePlayer.Inventroy.Coin += 300;
        GameController.Controller().DataManager.SaveGamePlayer();
    }
}
