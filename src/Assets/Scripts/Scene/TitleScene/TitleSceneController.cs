/*
 * Runs the title screen: it waits for connectivity, handles the first-run social login prompt and
 * waits for device authentication. Only then does it enable the start button, fire the lobby data
 * requests and loop decorative effects. Start locks the new-game button, loads saved data when
 * present and launches MainCoroutine, which runs its steps strictly in sequence. The isPopUpOn
 * flag, set by the internet and login checks, pauses the particle loop, and isEffectOn, cleared
 * when the game starts, ends both effect loops. The back key uses a two-press quit with a timed
 * reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleSceneController : MonoBehaviour, IBackButtonSubscriber
{
  private GameController gameController;
  public bool directMatchmaking;
  public Button newGameButton;
  public Image netConnect;
  public Sprite offlineSprite;
  public Sprite onlineSprite;
  public GameObject fbLoginPanel;
  public Button fbButton;
  private IAudioController audioController;
  public ParticleSystem leafParticle;
  public ParticleSystem dustParticle;
  public ParticleSystem greenLeaf;
  [Space(2)]
  public List<Animator> elementList;
  private bool isPopUpOn;
  /// <summary>
  /// PlayerPrefs key recording whether the first-run login panel has already been shown.
  /// </summary>
  private string key = "SHOWN";
  public Button tempButton;

  private int ANIM_TRIGGER = Animator.StringToHash("One");

  private bool isEffectOn = true;
  /// <summary>
  /// Armed by the first back press and cleared after WAIT_TWO; while armed, a second press quits.
  /// </summary>
  private bool quitEnabled;

  public GameObject updateRequiredGO;
  public Button updateButton;

  private void Awake()
  {
    gameController = GameController.Controller();
  }

  void Start()
  {
    BackButtonController.backController.AddSubscriber(this);
    audioController = AudioController.GetAudioController();
    ButtonInteraction();
    // Stays locked until Misc runs, which happens only after connectivity and device
    // authentication have completed.
    newGameButton.interactable = false;
    newGameButton.GetComponent<Animator>().enabled = false;
    gameController.IsPVP = false;
    StartCoroutine(MainCoroutine());

    if (gameController.DataManager.dataSaved)
    {
      gameController.DataManager.LoadData();
    }

    audioController.PlayRegularBackground();

    tempButton.onClick.AddListener(() =>
    {
      GamesparksManager.SparkManager().GenerateLeaguePlayers();
    });

    updateButton.onClick.AddListener(() =>
    {
      Application.OpenURL("market://details?id=com.valmelor.golicricket");
    });
  }

  /// <summary>
  /// The frame wait, internet loop, login check, authentication wait, version request and Misc run
  /// one after another. The version comparison, the 3-second connectivity poll and the effect loop
  /// start only after them.
  /// </summary>
  private IEnumerator MainCoroutine()
  {
    yield return Waitings.END_OF_FRAME;
    yield return StartCoroutine(CheckInternetConnection());
    yield return StartCoroutine(CheckFb());
    yield return StartCoroutine(CheckGSAuthentication());

    GamesparksManager.SparkManager().CheckGameVersion();
    yield return Misc();
    GamesparksManager.SparkManager().IsOpponentPlayerDisconnected = false;
    Debug.LogError(Application.version);
    Debug.LogError(GamesparksManager.SparkManager().UpdatedGameVersion);
    yield return Waitings.END_OF_FRAME;

    // This is a plain string inequality, so any mismatch with the server value, older or newer,
    // shows the update panel.
    if (Application.version != GamesparksManager.SparkManager().UpdatedGameVersion)
    {
      updateRequiredGO.SetActive(true);
    }

    InvokeRepeating("CheckContinousInternet", 3, 3);
    yield return StartCoroutine(ParticleEffectRoutine());
  }

  private IEnumerator ParticleEffectRoutine()
  {
    StartCoroutine(ElementEffectRoutine());

    // While a popup is up the loop only waits a frame and rechecks, so the particles stop
    // replaying until the popup flag clears.
    while (isEffectOn)
    {
      if (isPopUpOn)
      {
        yield return Waitings.END_OF_FRAME;
        continue;
      }

      leafParticle.Play();
      dustParticle.Play();
      greenLeaf.Play();
      yield return Waitings.WAIT_FOUR;
      yield return Waitings.WAIT_TWO;
    }
  }

  private IEnumerator ElementEffectRoutine()
  {
    var rand = 0;
    var randTemp = 0;

    // Each round picks two indices and triggers both animators only when they differ. An equal
    // pick is retried on the next frame, so a list with a single animator never triggers.
    while (isEffectOn)
    {
      rand = Random.Range(0, elementList.Count);
      randTemp = Random.Range(0, elementList.Count);

      if (rand == randTemp)
      {
        yield return Waitings.END_OF_FRAME;
        continue;
      }

      elementList[rand].SetTrigger(ANIM_TRIGGER);
      elementList[randTemp].SetTrigger(ANIM_TRIGGER);
      yield return Waitings.WAIT_TWO;
    }
  }

  private void CheckContinousInternet()
  {
    InternetNetwork.Controller().ContinousCheckForInternet();

    if (!InternetNetwork.Controller().IsInternetAvailable())
    {
      UniversalPopUp.Controller().ActivateInternetPanel();
      isPopUpOn = true;
    }
    else
    {
      isPopUpOn = false;
      UniversalPopUp.Controller().DeactivateInternetPanel();
    }
  }

  private IEnumerator Misc()
  {
    yield return Waitings.END_OF_FRAME;
    newGameButton.interactable = true;
    newGameButton.GetComponent<Animator>().enabled = true;
    yield return Waitings.END_OF_FRAME;
    SocialCallGS();
    yield return Waitings.WAIT_POINT_FIVE;
  }

  private IEnumerator CheckGSAuthentication()
  {
    yield return Waitings.END_OF_FRAME;

    // Polls every WAIT_POINT_FIVE with no timeout; MainCoroutine does not advance until
    // authentication reports true.
    while (!GamesparksManager.SparkManager().IsDeviceAuthinticated())
    {
      yield return Waitings.WAIT_POINT_FIVE;
    }

    yield return Waitings.END_OF_FRAME;
  }

  private IEnumerator CheckFb()
  {
    // GetInt returns 0 for a missing key, so only the first run shows the login panel and raises
    // isPopUpOn. The key is then set to 1, and later runs initialize the login directly.
    if (PlayerPrefs.GetInt(key) == 0)
    {
      fbLoginPanel.SetActive(true);
      isPopUpOn = true;
      PlayerPrefs.SetInt(key, 1);
    }
    else
    {
      FacebookManager.Controller().InitializeFacebook();
    }

    yield return Waitings.WAIT_POINT_FIVE;
  }

  private IEnumerator CheckInternetConnection()
  {
    // Blocks MainCoroutine until connectivity returns, re-showing the panel and re-running the
    // check every WAIT_POINT_ONE. On exit the panel is closed and the online sprite is set.
    while (!InternetNetwork.Controller().IsInternetAvailable())
    {
      isPopUpOn = true;
      UniversalPopUp.Controller().ActivateInternetPanel();
      InternetNetwork.Controller().ContinousCheckForInternet();
      yield return Waitings.WAIT_POINT_ONE;
    }

    isPopUpOn = false;
    UniversalPopUp.Controller().DeactivateInternetPanel();
    netConnect.sprite = onlineSprite;
  }

  /// <summary>
  /// Fires a batch of server requests for friends, recent opponents, lobby state, cleanup of
  /// unfinished games, and player and server data; none of them is awaited here.
  /// </summary>
  private void SocialCallGS()
  {
    GamesparksManager.SparkManager().GetInstalledFriends();
    GamesparksManager.SparkManager().GetGoliFriendList();
    GamesparksManager.SparkManager().GetLastPlayedUserList();
    GamesparksManager.SparkManager()
        .SendPlayerLobbyStatus(PlayerLobbyState.LOBBY);
    GamesparksManager.SparkManager().GetRequestedFriendList();
    GamesparksManager.SparkManager().DeleteIncompleteChallenge();
    GamesparksManager.SparkManager().RemoveCurrentRunningGame();
    GamesparksManager.SparkManager().GetGamePlayerDetails();
    GamesparksManager.SparkManager().GetGameServerMiscData();
  }

  private void ButtonInteraction()
  {
    newGameButton.onClick.AddListener(() =>
    {
      AnalyticsManager.Controller().TitleSceneGameStart();
      isEffectOn = false;
      gameController.DataManager.CreateShopData();

      // With saved data, the server data is applied and the player goes to matchmaking when
      // directMatchmaking is set, or to the home scene otherwise. Without saved data, the player
      // is sent to player creation.
      if (GameController.Controller().DataManager.dataSaved)
      {
        audioController.PlayCommonSound(CommonSounds.ButtonTap);
        GameController.Controller().DataManager.SetServerDataToGame();

        if (directMatchmaking)
        {
          gameController.DataManager.GameLocation.CurrentSelectedLocation =
              "MIRPUR";
          gameController.IsPVP = true;
          gameController.GoToMatchMakingScene();
        }
        else
        {
          gameController.GoToHomeScene();
        }
      }
      else
      {
        audioController.PlayCommonSound(CommonSounds.ButtonTap);
        gameController.GoToPlayerCreation();
      }
    });

    fbButton.onClick.AddListener(() =>
    {
      FacebookManager.Controller().InitializeFacebook();
      StartCoroutine(WaitingForFbLogin());
      // The panel is closed and isPopUpOn cleared without waiting for the login result, so the
      // particle loop resumes at once.
      fbLoginPanel.SetActive(false);
      isPopUpOn = false;
    });
  }

  private IEnumerator WaitingForFbLogin()
  {
    while (!FacebookManager.Controller().IsUserLoggedIn())
    {
      yield return Waitings.WAIT_POINT_FIVE;
    }

    yield return Waitings.WAIT_ONE_POINT_FIVE;
  }

  private void CheckGameData()
  {
    if (GameController.Controller().DataManager.dataSaved)
    {
      Debug.Log(GameController.Controller().DataManager.dataSaved);
      gameController.DataManager.InitGamePlayer(
          GamesparksManager.SparkManager().GetOpponentData()._id,
          GamesparksManager.SparkManager().GetOpponentData().playerName,
          GamesparksManager.SparkManager().GetOpponentData().avatarIndex);
      gameController.DataManager.GamePlayer.AvatarIndex =
          GamesparksManager.SparkManager().GetOpponentData().avatarIndex;
      gameController.DataManager.GamePlayer.FragmentCurrencyData =
          GamesparksManager.SparkManager()
              .GetOpponentData()
              .fragmentCurrencyData;
      gameController.DataManager.GamePlayer.Inventroy =
          GamesparksManager.SparkManager().GetOpponentData().inventory;
      gameController.DataManager.GamePlayer.League =
          GamesparksManager.SparkManager().GetOpponentData().league;
      gameController.DataManager.GamePlayer.PlayerEquipedSetup =
          GamesparksManager.SparkManager()
              .GetOpponentData()
              .playerEquipedSetup;
      gameController.DataManager.GamePlayer.PlayerStats =
          GamesparksManager.SparkManager().GetOpponentData().playerStats;
      gameController.DataManager.GamePlayer.Trophy =
          GamesparksManager.SparkManager().GetOpponentData().trophy;
      gameController.DataManager.GamePlayer.WinningStreak =
          GamesparksManager.SparkManager().GetOpponentData().winningStreak;
      Debug.Log(GamesparksManager.SparkManager().GetOpponentData().playerName);
      gameController.DataManager.SaveData();
    }
  }

  public void BackPressed()
  {
    // The first press shows a toast and arms quitEnabled, and ApplicationQuitRoutine disarms it
    // after WAIT_TWO. Only a second press inside that window quits.
    if (!quitEnabled)
    {
      ToastMessageScript.Controller()
          .showToastOnUiThread("Press Back Again to quit Application.");
      quitEnabled = true;
      StartCoroutine(ApplicationQuitRoutine());
    }
    else
    {
      Application.Quit();
    }
  }

  private IEnumerator ApplicationQuitRoutine()
  {
    yield return Waitings.WAIT_TWO;
    quitEnabled = false;
  }

  private void AnalyticsCallTemp()
  {
    AnalyticsManager.Controller().GameTime();
  }
}
