/*
 * Runs the subscription scene, using three SubscriberItem rows for the normal, pro and elite tiers
 * and SubscriptionProcessController for the dialogs. On start it registers for back-button
 * handling and may try to read the player's number automatically. After fixed waits, it highlights
 * the row that matches the API controller's subscription flag or the player's registered flag. The
 * public handlers start the number entry, subscribe, unsubscribe and transfer flows, which change
 * GameController's vipState and rebuild the rows. UpdateStatus rebuilds the rows from vipState and
 * is also called by the process controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubscriptionSceneController : MonoBehaviour, IBackButtonSubscriber
{
    public Button closeButton;


    /// <summary>
    /// Local copy of the tier, taken in Awake and refreshed by UpdateStatus and UnsubscribeRoutine.
    /// Row choices read GameController's value directly.
    /// </summary>
    public VIPState vipState;

    public SubscriberItem eliteUser;
    public SubscriberItem proUser;
    public SubscriberItem normalUser;
    public SubscriptionProcessController subscriptionProcessController;


    IAudioController audioController;
    /// <summary>
    /// Set by TransferRoutine so that rerunning WaitingRoutine skips automatic number detection.
    /// </summary>
    public bool isUserTransferNumber = false;

    private void Awake()
    {
        vipState = GameController.Controller().vipState;
        audioController = AudioController.GetAudioController();
    }

    // Start is called before the first frame update
    void Start()
    {
        BackButtonController.backController.AddSubscriber(this);
        // The subscription status is requested early so IsAlreadySubscribed may be ready by the
        // time WaitingRoutine checks it after its waits.
        if(GameController.Controller().DataManager.GamePlayer.PhoneNumber != string.Empty)
        {
            VelrolorAPIController.Contoller().GetUserSubscriptionStatus(GameController.Controller().DataManager.GamePlayer.PhoneNumber);
        }
        closeButton.onClick.AddListener(() => {
            audioController.PlayCommonSound(CommonSounds.BackButton);
            // Pops this back-button subscriber before leaving, as BackPressed does.
            BackButtonController.backController.PopBackButtonSubscriber();
            GameController.Controller().DataManager.SaveGamePlayer();
            GameController.Controller().GoToHomeScene();
        });
        if(vipState == VIPState.NORMAL)
        {
            normalUser.SelectedState();
        }
        StartCoroutine(WaitingRoutine());
    }
    IEnumerator WaitingRoutine()
    {
        subscriptionProcessController.ActivateLoading();

        if (!isUserTransferNumber)
        {
            // yield return on StartCoroutine waits for the nested routine to finish before going
            // on.
            yield return StartCoroutine(InitialCheckForNumber());
        }
        yield return Waitings.WAIT_POINT_FIVE;
        eliteUser.DeselectState();
        proUser.DeselectState();
        normalUser.DeselectState();
        yield return Waitings.WAIT_TWO;
        // Priority order is active subscription, then registration, then normal. In the subscribed
        // case the elite row shows unsubscribe and the number, and the pro row is emptied.
        if (VelrolorAPIController.Contoller().IsAlreadySubscribed)
        {
            eliteUser.UnSubscribeState();
            eliteUser.SelectedState();
            eliteUser.ActivatePhoneNumber();
            proUser.NoState();
        }
        else if (GameController.Controller().DataManager.GamePlayer.IsRegistered == true)
        {
            proUser.RegisteredState();
            proUser.SelectedState();
            eliteUser.RegisteredState();
            normalUser.TransferState();
        }
        else
        {
            normalUser.SelectedState();
            AnalyticsManager.Controller().NormalUser();
        }
        subscriptionProcessController.DeactiavteLoading();
    }

    IEnumerator InitialCheckForNumber()
    {
        if (GameController.Controller().IsConnectedDataNetwork())
        {
            // Starting from 4, the loop waits at most three times WAIT_POINT_FIVE before it stops.
            int waitingTime = 4;

            VelrolorAPIController.Contoller().GetUserMobileNumber();
            while (!VelrolorAPIController.Contoller().IsNumberGetDone)
            {
                waitingTime--;
                if (waitingTime <= 0)
                {
                    break;
                }
                yield return Waitings.WAIT_POINT_FIVE;
            }
            Debug.Log("This is HEre numb");

            if (VelrolorAPIController.Contoller().IsNumberGetDone)
            {
                // The detected number replaces the stored one, and its subscription status is
                // requested. After WAIT_ONE the player counts as a registered PRO, raised to ELITE
                // if the subscription flag is already set.
                GameController.Controller().DataManager.GamePlayer.PhoneNumber = VelrolorAPIController.Contoller().UserPhoneNumber;
                VelrolorAPIController.Contoller().GetUserSubscriptionStatus(GameController.Controller().DataManager.GamePlayer.PhoneNumber);

                yield return Waitings.WAIT_ONE;
                
                GameController.Controller().DataManager.GamePlayer.IsRegistered = true;
                GameController.Controller().vipState = VIPState.PRO;
                if (VelrolorAPIController.Contoller().IsAlreadySubscribed)
                {
                    GameController.Controller().vipState = VIPState.ELITE;
                }
                GameController.Controller().DataManager.SaveGamePlayer();

            }
            else
            {
                Debug.Log("this is under else");
            }

        }
    }


    public void InputNumberCalled()
    {
        // Opens the number entry dialog with the prefix already filled in.
        subscriptionProcessController.ActivateEnterNumberState();   
    }

    public void SubscribeButtonPressed()
    {
        subscriptionProcessController.SubscribeState();
    }

    /// <summary>
    /// The request is sent first. UnsubscribeRoutine then updates the rows after a fixed WAIT_TWO
    /// without reading a result flag.
    /// </summary>
    public void UnsubscribeButtonPressed()
    {
        VelrolorAPIController.Contoller().UnsubscribeUser(GameController.Controller().DataManager.GamePlayer.PhoneNumber);
        StartCoroutine(UnsubscribeRoutine());
    }


    IEnumerator UnsubscribeRoutine()
    {
        subscriptionProcessController.ActivateLoading();
        
        yield return Waitings.WAIT_TWO;
        // The tier returns to PRO, not NORMAL. The phone number and IsRegistered stay as they are.
        vipState = VIPState.PRO;
        GameController.Controller().vipState = VIPState.PRO;
        eliteUser.InitialState();
        proUser.InitialState();
        eliteUser.RegisteredState();
        proUser.RegisteredState();
        proUser.SelectedState();
        normalUser.TransferState();
        subscriptionProcessController.DeactiavteLoading();
        SubscriptionHistory history = new SubscriptionHistory();
        history.eventTime = System.DateTime.Now.ToString();
        history.subscriptionEvent = SubscriptionEvent.DEACTIVATE;
        GameController.Controller().DataManager.AddSubscriptionHistory(history);
        AnalyticsManager.Controller().SubscriptionStatus("UNSUBSCRIBE");
        GameController.Controller().DataManager.SaveDataReport();
        GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);
    }

    /// <summary>
    /// Rebuilds the rows from GameController's vipState: all highlights are cleared, then the
    /// tier's row is selected with its matching buttons. ELITE also hides the normal row's transfer
    /// option.
    /// </summary>
    public void UpdateStatus()
    {
        
        
        vipState = GameController.Controller().vipState;
        normalUser.DeselectState();
        proUser.DeselectState();
        eliteUser.DeselectState();
        if (GameController.Controller().vipState == VIPState.NORMAL)
        {
            normalUser.SelectedState();
        }
        else if(GameController.Controller().vipState == VIPState.PRO)
        {
            proUser.SelectedState();
            proUser.RegisteredState();
            eliteUser.RegisteredState();
            normalUser.TransferState();
        }
        else if(GameController.Controller().vipState == VIPState.ELITE)
        {
            eliteUser.SelectedState();
            eliteUser.UnSubscribeState();
            proUser.NoState();
            normalUser.DeactiveTransferState();
        }
    }

    public void BackPressed()
    {
        BackButtonController.backController.PopBackButtonSubscriber();
        audioController.PlayCommonSound(CommonSounds.BackButton);
        GameController.Controller().GoToHomeScene();
    }

    public void TransferButtonPressed()
    {
        StartCoroutine(TransferRoutine());
    }

    /// <summary>
    /// Unlinks the number. The tier becomes NORMAL, both paid rows are reduced to a register
    /// button, and the number is cleared with IsRegistered set to false. The player is then saved
    /// locally and to the server.
    /// </summary>
    IEnumerator TransferRoutine()
    {
        subscriptionProcessController.ActivateLoading();
        eliteUser.DeselectState();
        proUser.DeselectState();
        normalUser.DeselectState();
        GameController.Controller().vipState = VIPState.NORMAL;
        normalUser.SelectedState();
        eliteUser.NoState();
        proUser.NoState();
        eliteUser.ActivateRegisterButton();
        proUser.ActivateRegisterButton();
        GameController.Controller().DataManager.GamePlayer.PhoneNumber = string.Empty;
        GameController.Controller().DataManager.GamePlayer.IsRegistered = false;
        GameController.Controller().DataManager.SaveGamePlayer();
        GameController.Controller().DataManager.ServerGamePlayerDataSave();
        yield return Waitings.WAIT_POINT_ONE;
        normalUser.DeactivateTransfer();
        isUserTransferNumber = true;
        // Reruns the row setup, with automatic detection skipped because isUserTransferNumber is
        // now true.
        StartCoroutine(WaitingRoutine());
        subscriptionProcessController.DeactiavteLoading();
        
        AnalyticsManager.Controller().SubscriptionStatus("NORMAL");
    }
}
