/*
 * Drives a character-selection screen: horizontal mouse or touch drags step an avatar index. Each
 * step fires a camera Animator trigger, named from one of two string tables, and restarts one of
 * two PlayableDirectors. Male and female buttons reset the allowed index range and show or hide
 * children of standingPlayers, partly through delayed coroutines. Swipes are ignored until
 * SwipeControl's first wait ends, and again after each accepted swipe until SwipeTimeControl
 * re-enables them. The continue button stores the chosen index with the player's id and name,
 * saves locally and remotely, then loads the home scene, while a repeating check toggles an
 * internet-lost panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Timeline;
using UnityEngine.Playables;

public class TestPlayerCreationControllerTemp : MonoBehaviour
{
    public float maxTime;
    public float minSwipeDist;
    public Animator swipeAnim;

    /// <summary>
    /// Both stay false until SwipeControl's first wait ends, so Swipe changes nothing before then.
    /// </summary>
    bool leftSwipe;
    bool rightSwipe;
    /// <summary>
    /// Cleared by each accepted gesture in Update and set again by SwipeTimeControl, so at most one
    /// swipe is handled per wait period.
    /// </summary>
    private bool swipeActive = true;

    private float startTime;
    private float endTime;
    private Vector3 startPos;
    private Vector3 endPos;
    private float swipeDistance;
    private float swipeTime;

    /// <summary>
    /// Indexed by playerIndex after a right swipe or a gender button; entries are trigger names on
    /// sceneCamera.
    /// </summary>
    private static string[] character = { "character0", "character1", "character2", "character3", "character4", "character5", "character6", "character7", "character8", "character10" };
    /// <summary>
    /// Indexed by playerIndex after a left swipe has decremented it.
    /// </summary>
    private static string[] character2 = { "characterR1", "characterR2", "characterR3", "characterR4", "characterR5", "characterR6", "characterR7", "characterR8", "characterR10" };


    private string playerName = string.Empty;
    public Button buttonMale;
    public Button buttonFemale;
    public Animator sceneCamera;
    public TimelineClip timelineClip;

    public Animator playerFaceAnim;

    
    public Button continueButton;
    public Button fbButton;


    public Button nextAnimation;
    public Transform standingPlayers;
    public Transform playerFaceRotation;

    public PlayableDirector playableDirector;
    public PlayableDirector playableDirector2;
    private bool isMale;
    private int playerIndex;
    private GameController gameController;
    private IAudioController audioController;

    /// <summary>
    /// Bounds checked before a swipe moves playerIndex: right needs playerIndex &lt;=
    /// itemValueRight, left needs playerIndex &gt;= itemValueLeft. The male values keep the index
    /// within 0..5.
    /// </summary>
    int itemValueRight = 4;
    int itemValueLeft = 1;

    //for finding items to rotate
    int i = 0;
    /// <summary>
    /// i is shared by every loop here, so after any eight-step loop it is 8; the rotation
    /// coroutines pick child i - m, lowering m by one per call.
    /// </summary>
    int m = 8;
    float p;
    private void Awake()
    {
        gameController = GameController.Controller();
    }

    // Start is called before the first frame update
    private void Start()
    {
        // Fetched before InitButtons registers the listeners that play sounds through it.
        audioController = AudioController.GetAudioController();

        InitButtons();
        buttonFemale.interactable = true;
        // The screen opens with male selected, so only the female button is clickable.
        buttonMale.interactable = false;
        playerIndex = 0;
        isMale = true;

        StartCoroutine(SwipeControl());
        fbButton.onClick.AddListener(() =>
        {
            FacebookManager.Controller().InitializeFacebook();
        });

        InitStandingPlayers();
        playerName = GamesparksManager.SparkManager().GetPlayerName();
        // Calls CheckContinousInternet by name every 3 seconds, the first time after 3 seconds.
        InvokeRepeating("CheckContinousInternet", 3, 3);

        StartCoroutine(IEplayerAnim());
    }

    public IEnumerator IEplayerAnim()
    {
        yield return new WaitForSeconds(2.8f);
        // Runs 2.8 seconds after Start and expects standingPlayers to have at least eight
        // children, each with an Animator.
        for (i = 0; i < 8; i++)
        {
            standingPlayers.GetChild(i).GetComponent<Animator>().SetFloat("selectionIdleFloat", 8);
            standingPlayers.GetChild(i).GetComponent<Animator>().SetTrigger("selectionIdle");
        }
    }

    private void InitStandingPlayers()
    {
        // Only logs when isMale; its lasting effect is leaving the shared i at 8.
        for (i = 0; i < 8;i++)
        {
            if (isMale)
            {
                Debug.Log("HlW");
            }
        }
    }

    public IEnumerator IETest(int n)
    {
        // Only n == 1 takes this branch; the male button also passes 5, which takes the other
        // branch and reactivates child 0.
        if (n == 1)
        {
            yield return new WaitForSeconds(2.28f);
            for (i = 1; i < 6; i++)
            {
                // Children 1 to 5 follow isMale as it is when the wait ends, not when the
                // coroutine started.
                standingPlayers.GetChild(i).gameObject.SetActive(isMale);
            }
        }
        else
        {
            yield return new WaitForSeconds(1f);
            standingPlayers.GetChild(0).gameObject.SetActive(true);
        }
    }

    public IEnumerator IEFemale()
    {
        yield return new WaitForSeconds(1f);
        // The female button hides children 0 to 4 at once; child 5 is hidden here one second
        // later.
        standingPlayers.GetChild(5).gameObject.SetActive(false);
    }


    private void Update()
    {      
        if (Input.GetMouseButtonDown(0))
        {
            startTime = Time.time;
            startPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            endTime = Time.time;
            endPos = Input.mousePosition;

            swipeDistance = (endPos - startPos).magnitude;
            swipeTime = endTime - startTime;

            // Example: with minSwipeDist 50, a 120-pixel drag released within maxTime is accepted,
            // and swipeActive is cleared even if Swipe then moves nothing, as with a vertical
            // drag.
            if (swipeTime < maxTime && swipeDistance > minSwipeDist && swipeActive)
            {
                StartCoroutine(SwipeTimeControl());
                Swipe();
                swipeActive = false;
            }
        }
    }

    private void Swipe()
    {
        // Dragging rightward gives positive x and takes the decrement branch; dragging leftward
        // gives negative x and takes the increment branch.
        Vector2 distance = endPos - startPos;

        // Unlike the right branch, this one does not require the drag to be more horizontal than
        // vertical.
        if (leftSwipe && (playerIndex >= itemValueLeft && distance.x > 0))
        {
            Debug.Log("left swipe");
            playerIndex--;
            Debug.Log("Left Player Index: " + playerIndex);
            // Example: male at index 2, a rightward drag makes it 1, fires character2[1] and
            // restarts playableDirector2.
            sceneCamera.SetTrigger(character2[playerIndex]);
            playableDirector.Stop();
            playableDirector2.Stop();
            playableDirector2.Play();

            StartCoroutine(IETest(1));
        }

        // Example: male at index 4 passes 4 <= 4 and moves to 5; at 5 further leftward drags are
        // rejected.
        if (rightSwipe && (playerIndex <= itemValueRight && Mathf.Abs(distance.x) > Mathf.Abs(distance.y)))
        {
            Debug.Log("Its Horizontal swipe");
            if (distance.x < 0)
            {
                Debug.Log("Right Swipe");
                Debug.Log("Player Index: " + playerIndex);
                playerIndex++;
                Debug.Log("Right Player Index: " + playerIndex);
                sceneCamera.SetTrigger(character[playerIndex]);
                playableDirector2.Stop();
                playableDirector.Stop();
                playableDirector.Play();

                StartCoroutine(IETest(1));

                Debug.Log("Works after Coroutine");
            }
        }
    }

    private void InitButtons()
    {
        continueButton.onClick.AddListener(() =>
        {
            CreatePlayer();
        });

        buttonMale.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);

            isMale = true;
            // Each gender button resets the bounds and the starting index so earlier swipes do not
            // carry over.
            itemValueRight = 4;
            itemValueLeft = 1;
            buttonMale.interactable = false;
            buttonFemale.interactable = true;
            playerIndex = 0;
            sceneCamera.SetTrigger(character[playerIndex]);
            playableDirector2.Stop();
            playableDirector.Stop();
            playableDirector.Play();

            StartCoroutine(IETest(1));
            StartCoroutine(IETest(5));
        });

        buttonFemale.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            isMale = false;
            itemValueRight = 7;
            itemValueLeft = 7;
            buttonMale.interactable = true;
            buttonFemale.interactable = false;
            // Female starts at 6; with both bounds 7, a leftward drag moves to 7 and another to 8,
            // while a rightward drag needs the index to be at least 7.
            playerIndex = 6;
            for (i = 0; i < 5; i++)
            {
                standingPlayers.GetChild(i).gameObject.SetActive(false);
            }
            sceneCamera.SetTrigger(character[playerIndex]);
            playableDirector2.Stop();
            playableDirector.Stop();
            playableDirector.Play();

            StartCoroutine(IEFemale());
        });

        nextAnimation.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            InitStandingPlayers();
        });
    }

    private void CreatePlayer()
    {
        Debug.Log("G sprk:" + GamesparksManager.SparkManager().PlayerId());
        // The GamePlayer fields copied below are read after this call, so they come from the
        // player it sets up.
        gameController.DataManager.InitGamePlayer(GamesparksManager.SparkManager().PlayerId(), playerName, playerIndex);

        
        Debug.Log("plyer Index: " + playerIndex);

        gameController.DataManager.DailyReward.PopulateRewardList();

        GamePlayerData gamePlayerData = new GamePlayerData();
        gamePlayerData._id = GamesparksManager.SparkManager().PlayerId();
        gamePlayerData.playerName = playerName;
        gamePlayerData.avatarIndex = playerIndex;
        gamePlayerData.isOnline = true;
        gamePlayerData.playerLobbyState = PlayerLobbyState.LOBBY;
        gamePlayerData.inventory = gameController.DataManager.GamePlayer.Inventroy;
        gamePlayerData.trophy = gameController.DataManager.GamePlayer.Trophy;
        gamePlayerData.winningStreak = gameController.DataManager.GamePlayer.WinningStreak;
        gamePlayerData.playerStats = gameController.DataManager.GamePlayer.PlayerStats;
        gamePlayerData.fragmentCurrencyData = gameController.DataManager.GamePlayer.FragmentCurrencyData;
        gamePlayerData.playerEquipedSetup = gameController.DataManager.GamePlayer.PlayerEquipedSetup;

        // The local save runs before the remote save and the scene change.
        gameController.DataManager.SaveData();

        GamesparksManager.SparkManager().SaveGamePlayerData(gamePlayerData);

        gameController.GoToHomeScene();
    }

    private void CheckContinousInternet()
    {
        // Refreshes the connectivity state before it is queried on the next line.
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

    IEnumerator PlayerRotationRight()
    {
        yield return new WaitForSeconds(2.2f);
        Debug.Log("Corotine " + standingPlayers.GetChild(i - m));
        standingPlayers.GetChild(i - m).GetComponent<Animator>().SetTrigger("selectionIdle");
        // Example: with i 8, m 8 and p 0, child 0 turns 300 degrees about y; the next call, with m
        // 7 and p -7, turns child 1 by 293.
        standingPlayers.GetChild(i - m).transform.Rotate(0, 300 + p, 0);
        m--;
        p -= 7;
    }

    IEnumerator PlayerRotationLeft()
    {
        yield return new WaitForSeconds(2.2f);
        Debug.Log("Corotine " + standingPlayers.GetChild(i - m));
        standingPlayers.GetChild(i - m).GetComponent<Animator>().SetTrigger("selectionIdle");
        standingPlayers.GetChild(i - m).transform.Rotate(0, 300 + p, 0);
        // Unlike the right version, p is not changed, so every call uses the same angle.
        m--;
    }

    private bool RightSwipeActive()
    {
        return rightSwipe;
    }
    private bool LeftSwipeActive()
    {
        return leftSwipe;
    }


    private IEnumerator SwipeControl()
    {
        yield return Waitings.WAIT_TWO_POINT_FIVE;
        rightSwipe = true;
        leftSwipe = true;
        // The swipe hint is shown once, for one wait period after swiping becomes possible.
        swipeAnim.gameObject.SetActive(true);
        swipeAnim.SetTrigger("swipe");
        yield return Waitings.WAIT_TWO_POINT_FIVE;
        swipeAnim.gameObject.SetActive(false);
    }

    private IEnumerator SwipeTimeControl()
    {
        yield return Waitings.WAIT_TWO_POINT_FIVE;
        // Reopens swipe handling in Update once the wait that started with the accepted gesture
        // has passed.
        swipeActive = true;

    }
}
