/*
 * Drives the top bar of the game UI. It shows coin, pechanium and energy totals from the player's
 * inventory and counts them up or down in Update. Its buttons open the coin shop, the pechanium
 * shop or the friend list through UniversalPopUp. The hudState field records which of these panels
 * is open, so a repeat tap is ignored and switching between a shop and the friend list closes the
 * other one first. Panels that need the HUD back button push themselves onto a stack, and a back
 * tap calls HudBackPressed on the top entry. Other scripts reach the single instance through the
 * static Controller().
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    /// <summary>
    /// Set by AddCoinWithAnimation; while it is true, Update rewrites the coin label every frame,
    /// and Update clears it after two seconds.
    /// </summary>
    public bool showCoinAnim;

    bool showPechaAnim;

    /// <summary>
    /// Hashed once, so the notify trigger is not looked up by string on every call.
    /// </summary>
    int animTrigger = Animator.StringToHash("start");

    public TextMeshProUGUI playerCoins, playerPechanium, playerEnergy;

    /// <summary>
    /// Set by the first HUD to run Awake; any later instance leaves it unchanged.
    /// </summary>
    private static HUD controller;

    float coinTimeElapsed;
    float pechaTimeElapsed;

    /// <summary>
    /// Start and end values for the two label count animations; each pair is reset to 0 when its
    /// animation finishes.
    /// </summary>
    int
        initialCoin, updatedCoin,
        initialPecha, updatedPecha;

    GameController gameController;

    public Button coinButton, pechaButton, friendButton;

    IAudioController audioController;

    /// <summary>
    /// Panels that currently own the back button, with the most recent on top.
    /// </summary>
    Stack<IHUDBackUser> hudBackUser;

    public Button backButton;
    public GameObject notifyDrop;
    public TextMeshProUGUI friendNumber;
    public Animator notifyAnimator;
    public Animator coinFallAnim;

    TextEffect coinTextEffect;

    HomeSceneButtonState homeSceneButtonState;

    /// <summary>
    /// Records which HUD panel is open; it starts at NONE and goes back to NONE only through
    /// ResetHudState.
    /// </summary>
    HudState hudState;

    public void SetHomeSceneButtonState(HomeSceneButtonState buttonState)
    {
        this.homeSceneButtonState = buttonState;
    }

    public HomeSceneButtonState GetHomeSceneButtonState()
    {
        return this.homeSceneButtonState;
    }

    public void CoinFallAnim()
    {
        StartCoroutine(FallRoutine());
    }

    /// <summary>
    /// Shows the coin fall object, fires its animation, then hides it again after
    /// Waitings.WAIT_ONE_POINT_FIVE.
    /// </summary>
    IEnumerator FallRoutine()
    {
        coinFallAnim.gameObject.SetActive(true);
        coinFallAnim.SetTrigger("coin");
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        coinFallAnim.gameObject.SetActive(false);
    }

    private void Awake()
    {
        if (controller == null)
        {
            controller = this;
        }

        gameController = GameController.Controller();
        hudBackUser = new Stack<IHUDBackUser>();

        hudState = HudState.NONE;
        coinTextEffect = playerCoins.GetComponent<TextEffect>();
    }

    void NotifyChecking()
    {
        // Runs every three seconds from Start. With no pending friend requests it hides the badge
        // and triggers the notify animation; otherwise the badge shows the request count.
        if (gameController.DataManager.FbGameData.GetRequestedPlayerList().Count == 0)
        {
            StartCoroutine(AnimChecking());
            notifyDrop.SetActive(false);
        }
        else
        {
            friendNumber.text = gameController.DataManager.FbGameData.GetRequestedPlayerList().Count.ToString();
            notifyDrop.SetActive(true);
        }
    }

    IEnumerator AnimChecking()
    {
        yield return Waitings.END_OF_FRAME;
        notifyAnimator.SetTrigger(animTrigger);
    }

    void Start()
    {
        // The labels are filled from saved data before the buttons are wired.
        UpdateHUD();

        audioController = AudioController.GetAudioController();

        // The method is found by its name string, so renaming NotifyChecking stops these calls;
        // the first call comes after 3 seconds, then one every 3 seconds.
        InvokeRepeating("NotifyChecking", 3.0f, 3.0f);

        coinButton.onClick.AddListener(() =>
        {
            // A second tap on a coin shop that is already open does nothing, not even the tap
            // sound.
            if (hudState == HudState.COIN_STATE)
            {
                return;
            }

            audioController.PlayCommonSound(CommonSounds.ButtonTap);

            // When coming from the friend list, the friend list is closed before the shop opens.
            if (hudState == HudState.SOCIAL_STATE)
            {
                UniversalPopUp.Controller().DeactivateFriendList();
                UniversalPopUp.Controller().SwitchingStateFriendToShop();
            }

            UniversalPopUp.Controller().ActivateUniversalShop("COIN");

            // The back button is shown only in the home scene.
            if (IsHomeScene())
            {
                ActivateBackButton();
            }

            hudState = HudState.COIN_STATE;
        });

        pechaButton.onClick.AddListener(() =>
        {
            if (hudState == HudState.PECHANIUM_STATE)
            {
                return;
            }

            audioController.PlayCommonSound(CommonSounds.ButtonTap);

            if (hudState == HudState.SOCIAL_STATE)
            {
                UniversalPopUp.Controller().DeactivateFriendList();
                UniversalPopUp.Controller().SwitchingStateFriendToShop();
            }

            UniversalPopUp.Controller().ActivateUniversalShop("PECHANIUM");

            if (IsHomeScene())
            {
                ActivateBackButton();
            }

            hudState = HudState.PECHANIUM_STATE;
        });

        friendButton.onClick.AddListener(() =>
        {

            if (hudState == HudState.SOCIAL_STATE)
            {
                return;
            }

            // Closes the shop background when the player moves from either shop to the friend
            // list.
            if (hudState == HudState.COIN_STATE || hudState == HudState.PECHANIUM_STATE)
            {
                UniversalPopUp.Controller().DeactivateShopBackground();
            }

            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            UniversalPopUp.Controller().ActivateFriendList();

            if (IsHomeScene())
            {
                ActivateBackButton();
            }

            hudState = HudState.SOCIAL_STATE;

            AnalyticsManager.Controller().NeighbourhoodTap();
        });

        backButton.onClick.AddListener(() =>
        {
            // Peek throws when the stack is empty, so this relies on the open panel having pushed
            // itself.
            IHUDBackUser user = GetCurrentBackSubscriber();
            user.HudBackPressed();
        });
    }

    private void Update()
    {
        if (showCoinAnim)
        {
            // Mathf.Lerp clamps t to the range 0..1, and t here is elapsed seconds. The label
            // therefore reaches the target after one second and holds it until the two-second
            // mark. Example: going from 100 to 200, the label shows 125 at 0.25 s, and CeilToInt
            // rounds any fraction up.
            coinTimeElapsed += Time.deltaTime;

            // After two seconds the exact target is written and the animation state is cleared.
            if (coinTimeElapsed > 2)
            {
                playerCoins.text = updatedCoin.ToString();
                coinTimeElapsed = 0;
                showCoinAnim = false;

                updatedCoin = 0;
                initialCoin = 0;
            }
            else
            {
                float temp = Mathf.Lerp((initialCoin * 1.0f), (updatedCoin * 1.0f), coinTimeElapsed);
                playerCoins.text = Mathf.CeilToInt(temp).ToString();
            }
        }

        if (showPechaAnim)
        {
            pechaTimeElapsed += Time.deltaTime;

            if (pechaTimeElapsed > 2)
            {
                playerPechanium.text = updatedPecha.ToString();
                pechaTimeElapsed = 0;
                showPechaAnim = false;

                updatedPecha = 0;
                initialPecha = 0;
            }
            else
            {
                float temp = Mathf.Lerp((initialPecha * 1.0f), (updatedPecha * 1.0f), pechaTimeElapsed);

                playerPechanium.text = Mathf.CeilToInt(temp).ToString();
            }
        }
    }

    /// <summary>
    /// Starts a count-down from the inventory's current pechanium. For example, 50 with updateValue
    /// 20 animates the label from 50 to 30. This method only moves the label.
    /// </summary>
    public void DeductPechaWithAnimation(int updateValue)
    {
        initialPecha = GameController.Controller().DataManager.GamePlayer.Inventroy.Pechanium;

        updatedPecha = initialPecha - updateValue;

        showPechaAnim = true;
    }

    /// <summary>
    /// Counts the coin label up from the inventory value; for example, 100 with updateValue 50
    /// animates to 150.
    /// </summary>
    public void AddCoinWithAnimation(int updateValue)
    {
        initialCoin = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin;
        updatedCoin = initialCoin + updateValue;

        showCoinAnim = true;
    }

    /// <summary>
    /// Works like the deduction above, but adds updateValue to the pechanium label.
    /// </summary>
    public void AddVelrolorPointWithAnimation(int updateValue)
    {
        initialPecha = GameController.Controller().DataManager.GamePlayer.Inventroy.Pechanium;

        updatedPecha = initialPecha + updateValue;

        showPechaAnim = true;
    }

    public static HUD Controller()
    {
        return controller;
    }

    public void UpdateHUD()
    {
        // Reloads saved data first, so the labels show the stored values.
        GameController.Controller().DataManager.LoadData();

        playerCoins.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin.ToString();
        playerPechanium.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Pechanium.ToString();
        playerEnergy.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Energy.ToString();
    }

    public void UpdateEnergyHUD()
    {
        playerEnergy.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Energy.ToString();
    }

    public void UpdateHUDAfterAddCurrency(TextEffectType type = TextEffectType.INCREASE)
    {
        // Parses the label's current text as the effect's start value, so the coin label must hold
        // a plain integer. The effect runs from that value to the inventory coin total.
        coinTextEffect.StartTextEffect(int.Parse(playerCoins.text), GameController.Controller().DataManager.GamePlayer.Inventroy.Coin, type);
        playerCoins.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin.ToString();
        playerPechanium.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Pechanium.ToString();
        playerEnergy.text = GameController.Controller().DataManager.GamePlayer.Inventroy.Energy.ToString();
    }

    public void SaveHUDData()
    {
        GameController.Controller().DataManager.SaveGamePlayer();
    }

    public bool IsHomeScene()
    {
        if (SceneManager.GetActiveScene().name == Scenes.HOME_SCENE)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Skips a subscriber that is already on the stack, so a panel that registers twice needs only
    /// one pop.
    /// </summary>
    public void PushBackSubscriber(IHUDBackUser subscriber)
    {
        if (!hudBackUser.Contains(subscriber))
        {
            hudBackUser.Push(subscriber);
        }
    }

    /// <summary>
    /// Removes the top entry no matter which panel calls it, so pops must mirror pushes in order.
    /// An empty stack is left unchanged.
    /// </summary>
    public void PopBackSubscriber()
    {
        Debug.Log(hudBackUser.Count + " Prev");
        if (hudBackUser.Count > 0)
        {
            hudBackUser.Pop();
        }

        Debug.Log(hudBackUser.Count + " afer");
    }

    public IHUDBackUser GetCurrentBackSubscriber()
    {
        return hudBackUser.Peek();
    }

    public void ActivateBackButton()
    {
        backButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Outside the home scene the back button keeps its current state.
    /// </summary>
    public void DeActivateBackButton()
    {
        if (IsHomeScene())
        {
            backButton.gameObject.SetActive(false);
        }
    }

    public void BackButtonInteractionFalse()
    {
        backButton.interactable = false;
    }

    /// <summary>
    /// Lets the coin, pechanium and friend buttons open their panels again after a panel has
    /// closed.
    /// </summary>
    public void ResetHudState()
    {
        hudState = HudState.NONE;
    }

    public void DeactiveCoinButton()
    {
        coinButton.interactable = false;
    }

    public void ActiveCoinButton()
    {
        coinButton.interactable = true;
    }

    public void DeactivePechaButton()
    {
        pechaButton.interactable = false;
    }

    public void ActivatePechaButton()
    {
        pechaButton.interactable = true;
    }

    internal HudState GetHudState()
    {
        return hudState;
    }
}
