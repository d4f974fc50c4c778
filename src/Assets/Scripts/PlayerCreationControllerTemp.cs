/*
 * Runs the character-selection screen: gender and arrow buttons move an avatar index through fixed
 * ranges, fire camera animator triggers, restart one of two timelines, and show or hide children
 * of a shared standing-players transform. Listeners are wired in Awake and initial state is set in
 * Start. The coroutines time the visibility changes to the camera motion. The continue button
 * builds the player record from the data manager and hands it to GameSparks before loading the
 * home scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.Timeline;

public class PlayerCreationControllerTemp : MonoBehaviour
{
    public Button buttonMale;
    public Button buttonFemale;
    public Button buttonRight;
    public Button buttonLeft;
    public Animator sceneCamera;
    public TimelineClip timelineClip;
	public Animator playerFaceAnim;
    /// <summary>
    /// Selects the valid playerIndex range used by the arrow handlers: 0..4 when male, 6..8 when
    /// female.
    /// </summary>
    bool isMale;
    int playerIndex;
    public Button continueButton;
    public Button fbButton;
    public Button nextAnimation;
    public Transform standingPlayers;
    public Transform playerFaceRotation;
    public PlayableDirector playableDirector;
    public PlayableDirector playableDirector2;
    private string playerName = string.Empty;

    GameController gameController;
    IAudioController audioController;

    void Awake()
    {
        // Listeners are registered in Awake, so they exist before any Start runs.
        gameController = GameController.Controller();
        InitButtons();
    }
    void Start()
    {
        audioController = AudioController.GetAudioController();
        // The male range starts at 0, its lowest value, so only the right arrow is usable at
        // first.
        buttonLeft.interactable = false;
        buttonFemale.interactable = true;
        buttonMale.interactable = false;
        playerIndex = 0;
        isMale = true;
        fbButton.onClick.AddListener(() => {
            FacebookManager.Controller().InitializeFacebook();
        });

        InitStandingPlayers();
        playerName = GamesparksManager.SparkManager().GetPlayerName();
          // Invoked by method name every 3 seconds after a 3-second delay, so renaming
          // CheckContinousInternet silently stops the check.
          InvokeRepeating("CheckContinousInternet", 3f, 3f);

        StartCoroutine(IEplayerAnim());
    }
    public IEnumerator IEplayerAnim()
    {
        yield return new WaitForSeconds(2.8f);
        // Uses the shared field i as its counter and assumes standingPlayers has at least 8
        // children.
        for (i = 0; i < 8; i++)
        {
            standingPlayers.GetChild(i).GetComponent<Animator>().SetFloat("selectionIdleFloat", 8f);
            standingPlayers.GetChild(i).GetComponent<Animator>().SetTrigger("selectionIdle");
        }
    }


    void InitStandingPlayers()
    {
        for (i = 0; i < 8; i++)
        {
            if(isMale)
            {                
                Debug.Log("HlW");
            }
        }
    }
    /// <summary>
    /// With n == 1 it hides both arrows for 2.28 seconds, then restores them and sets children 1 to
    /// 5 active only when male; any other n shows child 0 after 1 second.
    /// </summary>
    public IEnumerator IETest(int n)
    {
        if (n == 1){
            buttonRight.gameObject.SetActive(false);
            buttonLeft.gameObject.SetActive(false);
            yield return new WaitForSeconds(2.28f);
            buttonRight.gameObject.SetActive(true);
            buttonLeft.gameObject.SetActive(true);
            for (i = 1; i < 6; i++)
            {
                standingPlayers.GetChild(i).gameObject.SetActive(isMale);
            }
        }
        else
        {
            yield return new WaitForSeconds(1f);
            standingPlayers.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Loop counter shared by every loop and coroutine here; PlayerRotationRight and
    /// PlayerRotationLeft read whatever value the last loop left.
    /// </summary>
    int i;
    float p;
    /// <summary>
    /// Offset subtracted from i to choose a child in the rotation coroutines; each run lowers it by
    /// one.
    /// </summary>
    int m = 8;
    public IEnumerator IEFemale()
    {
        yield return new WaitForSeconds(1f);
        // Runs one second after the female handler has already hidden children 0 to 4, which
        // leaves child 5 hidden as well.
        standingPlayers.GetChild(5).gameObject.SetActive(false);
    }

    void InitButtons()
    {
        continueButton.onClick.AddListener(() =>
        {
            CreatePlayer();
        });

        buttonMale.onClick.AddListener(() =>
        {
            isMale = true;
            buttonMale.interactable = false;
            buttonFemale.interactable = true;
            // Resets to the start of the male range, which is why left is disabled and right
            // enabled here.
            playerIndex = 0;
            buttonLeft.interactable = false;
            buttonRight.interactable = true;
            sceneCamera.SetTrigger(character[playerIndex]);
            // Both directors are stopped before one is played, so the forward timeline restarts
            // from the beginning even if a playback was still running.
            playableDirector2.Stop();
            playableDirector.Stop();
            playableDirector.Play();
            StartCoroutine(IETest(1));
            // Both coroutines run together: the first restores the arrows and male figures after
            // 2.28 seconds, the second shows child 0 after 1 second.
            StartCoroutine(IETest(5));
        });

        buttonFemale.onClick.AddListener(() =>
        {
            isMale = false;
            buttonMale.interactable = true;
            buttonFemale.interactable = false;
            // The female range begins at 6, which indexes "character6" in the forward trigger
            // array.
            playerIndex = 6;
            buttonLeft.interactable = false;
            buttonRight.interactable = true;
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

        buttonRight.onClick.AddListener(() =>
        {
            // Example: a male at 3 moves to 4, which triggers "character4" and disables right
            // because 4 >= 4.
            playerIndex++;
            sceneCamera.SetTrigger(character[playerIndex]);
            playableDirector2.Stop();
            playableDirector.Stop();
            playableDirector.Play();
            StartCoroutine(IETest(1));
            Debug.Log("Works after Coroutine");

            if (isMale)
            {

                if (playerIndex >= 4)
                {
                    buttonRight.interactable = false;
                }
                if (playerIndex > 0)
                {
                    buttonLeft.interactable = true;
                }
            }
            else
            {
                if (playerIndex >= 8)
                {
                    buttonRight.interactable = false;
                }
                if (playerIndex >= 6)
                {
                    buttonLeft.interactable = true;
                }
            }
        });

        buttonLeft.onClick.AddListener(() =>
        {
            // The reverse array is indexed by the new value. Example: a female at 7 moves to 6,
            // which triggers character2[6] = "characterR7" and disables left because 6 <= 6.
            playerIndex--;
            Debug.Log("Player Index: " + playerIndex);
            sceneCamera.SetTrigger(character2[playerIndex]);
            // Left plays the second director and right plays the first, so each direction has its
            // own timeline.
            playableDirector.Stop();
            playableDirector2.Stop();
            playableDirector2.Play();
            StartCoroutine(IETest(1));

            if (isMale)
            {

                if (playerIndex <= 0)
                {
                    buttonLeft.interactable = false;
                }
                if (playerIndex <= 3)
                {
                    buttonRight.interactable = true;
                }
            }
            else
            {
                if (playerIndex <= 6)
                {
                    buttonLeft.interactable = false;
                }
                if (playerIndex <= 7)
                {
                    buttonRight.interactable = true;
                }
            }
        });
        nextAnimation.onClick.AddListener(() =>
        {
            InitStandingPlayers();
        });
    }
    /// <summary>
    /// Indexed by playerIndex after an increment; entry 9 holds "character10".
    /// </summary>
    static string[] character = new string[10] { "character0", "character1", "character2", "character3", "character4", "character5", "character6", "character7", "character8", "character10" };
    static string[] character2 = new string[9] { "characterR1", "characterR2", "characterR3", "characterR4", "characterR5", "characterR6", "characterR7", "characterR8", "characterR10" };


    /// <summary>
    /// After a loop leaves i at 8 and m is 8, the first run targets child 0 and rotates it 300
    /// degrees. Each run lowers m and p, so the next run rotates child 1 by 293.
    /// </summary>
    IEnumerator PlayerRotationRight()
    {
        yield return new WaitForSeconds(2.2f);
        Debug.Log("Corotine " + standingPlayers.GetChild(i - m));
        standingPlayers.GetChild(i - m).GetComponent<Animator>().SetTrigger("selectionIdle");
        standingPlayers.GetChild(i - m).transform.Rotate(0f, 300f + p, 0f);
        m--;
        p -= 7f;
    }

    IEnumerator PlayerRotationLeft()
    {
        yield return new WaitForSeconds(2.2f);
        Debug.Log("Corotine " + standingPlayers.GetChild(i - m));
        standingPlayers.GetChild(i - m).GetComponent<Animator>().SetTrigger("selectionIdle");
        standingPlayers.GetChild(i - m).transform.Rotate(0f, 300f + p, 0f);
        // Unlike the right version, p is not changed here, so the extra angle stays where the
        // right rotations left it.
        m--;
    }

    void CreatePlayer()
    {
         Debug.Log("G sprk:" + GamesparksManager.SparkManager().PlayerId());
         Debug.Log(GamesparksManager.SparkManager().GetPlayerName());
        // Must run before pData is filled, because the inventory, trophy, streak, stats, currency
        // and equipment values below are read from the GamePlayer this call sets up.
        gameController.DataManager.InitGamePlayer(GamesparksManager.SparkManager().PlayerId(),GamesparksManager.SparkManager().GetPlayerName(), playerIndex);
		Debug.Log ("plyer Index: " + playerIndex);
        gameController.DataManager.DailyReward.PopulateRewardList();

        GamePlayerData pData = new GamePlayerData();
        pData._id = GamesparksManager.SparkManager().PlayerId();
        // Uses the name cached in Start, while InitGamePlayer above reads the name again at the
        // moment of creation.
        pData.playerName  = playerName;
        pData.avatarIndex = playerIndex;
        pData.isOnline =  true;
        pData.playerLobbyState = PlayerLobbyState.LOBBY;
        pData.inventory = gameController.DataManager.GamePlayer.Inventroy;
        pData.trophy = gameController.DataManager.GamePlayer.Trophy;
        pData.winningStreak = gameController.DataManager.GamePlayer.WinningStreak;
        pData.playerStats = gameController.DataManager.GamePlayer.PlayerStats;
        pData.fragmentCurrencyData = gameController.DataManager.GamePlayer.FragmentCurrencyData;
		pData.playerEquipedSetup = gameController.DataManager.GamePlayer.PlayerEquipedSetup;
        // Local data is saved before the remote save and the scene change.
        gameController.DataManager.SaveData();
        Debug.Log(pData.playerName);
        GamesparksManager.SparkManager().SaveGamePlayerData(pData);  

        gameController.GoToHomeScene();
    }    

    void CheckContinousInternet()
    {
        InternetNetwork.Controller().ContinousCheckForInternet();

        // Shows the internet panel whenever the check reports no connection and hides it
        // otherwise, on every 3-second tick.
        if(InternetNetwork.Controller().IsInternetAvailable() == false)
           UniversalPopUp.Controller().ActivateInternetPanel();
        else
           UniversalPopUp.Controller().DeactivateInternetPanel();
    }
  }
