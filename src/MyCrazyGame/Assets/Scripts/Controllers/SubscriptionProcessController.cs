/*
 * Drives the number entry, OTP and subscribe dialogs of the subscription screen. subscriptionState
 * decides what enterButton does. In INPUT_NUMBER the button checks the number's prefix, asks the
 * server whether the number is already registered, requests an OTP and switches to INPUT_OTP. In
 * INPUT_OTP it waits for verification, then stores the number, marks the player registered and
 * sets the tier to PRO. The subscribe button requests a subscription and, on success, sets ELITE,
 * logs a history entry and saves. Each step polls flags on the API controller with fixed waits,
 * then calls SubscriptionSceneController.UpdateStatus so the tier rows refresh.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class SubscriptionProcessController : MonoBehaviour
{
    /// <summary>
    /// The scene controller that UpdateStatus is called on after each tier change.
    /// </summary>
    public SubscriptionSceneController tempContoller;
    public GameObject holderPanel;

    /// <summary>
    /// One field serves both steps: it holds the phone number in INPUT_NUMBER and the typed OTP
    /// code in INPUT_OTP.
    /// </summary>
    public TMP_InputField inputNumberTextField;
    
    public Button enterButton;
    public GameObject numberInputPanel;

    public GameObject enterNumberText;
    public GameObject enterOTPText;
    public GameObject verificationSucessfulGO;
    public GameObject numberVerifyGO;
    public TextMeshProUGUI phoneNumberText;
    public Button subscribeButton;
    public Button cancelButton;
    public GameObject invalidGameobject;


    public Button resendCodeButton;
    public GameObject loadingGO;

    public Button editButton;

    public Button velrolor3GButton;


    /// <summary>
    /// The number with the 88 prefix, set by SendOTPRoutine just before sending the OTP.
    /// ResendCodeRoutine reuses it, and CheckOTPRoutine writes it to the player.
    /// </summary>
    private string phoneNumber;

    /// <summary>
    /// ActivateEnterNumberState and the edit button set INPUT_NUMBER. SendOTPRoutine sets INPUT_OTP
    /// once the code has been sent.
    /// </summary>
    SubscriptionState subscriptionState;
    // Start is called before the first frame update
    void Start()
    {
        enterButton.onClick.AddListener(() => {
            if(subscriptionState == SubscriptionState.INPUT_NUMBER)
            {
                StartCoroutine(SendOTPRoutine());
            }
            else if(subscriptionState == SubscriptionState.INPUT_OTP)
            {
                StartCoroutine(CheckOTPRoutine());
            }
        });

        cancelButton.onClick.AddListener(() => {
            holderPanel.SetActive(false);
        });

        subscribeButton.onClick.AddListener(() => {
            StartCoroutine(SubscribeRoutine());
        });


        resendCodeButton.onClick.AddListener(() => {
            StartCoroutine(ResendCodeRoutine());
        });

        // Edit reopens number entry, prefilled with the stored number, and returns to
        // INPUT_NUMBER.
        editButton.onClick.AddListener(() => {
            numberVerifyGO.SetActive(false);
            holderPanel.SetActive(true);
            numberInputPanel.SetActive(true);
            subscriptionState = SubscriptionState.INPUT_NUMBER;
            inputNumberTextField.text = GameController.Controller().DataManager.GamePlayer.PhoneNumber;
        });

        velrolor3GButton.onClick.AddListener(() => {

            Velrolor3GLoginProcess();
          
        });
    }


    /// <summary>
    /// Reading the number automatically needs a data connection. Without one, a toast asks the
    /// player to type the number in.
    /// </summary>
    void Velrolor3GLoginProcess()
    {
        if (GameController.Controller().IsConnectedDataNetwork())
        {
            StartCoroutine(NumberRoutine());
        }
        else
        {
            ToastMessageScript.Controller().showToastOnUiThread("Please enable Velrolor/Airtel internet");
        }
    }

    IEnumerator NumberRoutine()
    {
        ActivateLoading();
        // The counter is decremented before each wait. Starting from 8, it reaches 0 on the eighth
        // check, so the routine waits at most seven times WAIT_ONE. If the number arrives earlier,
        // the field is filled with it.
        int waitingTime = 8;
        
        VelrolorAPIController.Contoller().GetUserMobileNumber();
        while (!VelrolorAPIController.Contoller().IsNumberGetDone)
        {
            waitingTime--;
            if(waitingTime <= 0)
            {
                DeactiavteLoading();
                ToastMessageScript.Controller().showToastOnUiThread("Error Getting the number. Please Enter Manually.");

                // On timeout the text field is left unchanged so the player can type the number.
                break;
            }
            
            yield return Waitings.WAIT_ONE;
        }
        Debug.Log("This is HEre numb");

        if (VelrolorAPIController.Contoller().IsNumberGetDone)
        {
            Debug.Log("This is under if");
            DeactiavteLoading();
            inputNumberTextField.text = VelrolorAPIController.Contoller().UserPhoneNumber;
        }
        else
        {
            Debug.Log("this is under else");
        }
    }

    public void DeactiavteLoading()
    {
        loadingGO.SetActive(false);
    }

    /// <summary>
    /// ResetLoading runs first so indicators from an earlier attempt are not still shown.
    /// </summary>
    public void ActivateLoading()
    {
        ResetLoading();
        loadingGO.SetActive(true);
    }


    /// <summary>
    /// Sends again to the number stored by the last successful send. The loading view stays up for
    /// a fixed WAIT_TWO whatever the request returns.
    /// </summary>
    IEnumerator ResendCodeRoutine()
    {
        ResetLoading();
        loadingGO.SetActive(true);
        VelrolorAPIController.Contoller().SendForOTP(phoneNumber);
        yield return Waitings.WAIT_TWO;
        loadingGO.SetActive(false);
    }

    IEnumerator SubscribeRoutine()
    {
        // waitingTime counts passes, and each pass sleeps one second. On the sixth pass
        // (waitingTime 6) the loop stops with isDone false, which gives the request about five
        // seconds.
        int waitingTime = 0;
        bool isDone = false;
        ResetLoading();
        loadingGO.SetActive(true);
        VelrolorAPIController.Contoller().SubscribeUser(GameController.Controller().DataManager.GamePlayer.PhoneNumber);
        while(VelrolorAPIController.Contoller().IsAlreadySubscribed == false)
        {
            waitingTime++;
            Debug.Log("WAit");
            if(waitingTime >= 6)
            {
                isDone = false;
                
                break;
            }
            isDone = true;
            yield return new WaitForSeconds(1);
        }

        Debug.Log("subscription done");
        yield return Waitings.WAIT_ONE;
        if(isDone)
        {
            // Picks which registration event to send: the variant for 3 matches applies only to a
            // PRO player with exactly 3 matches played.
            if(GameController.Controller().vipState == VIPState.PRO && GameController.Controller().DataManager.GamePlayer.PlayerStats.TotalMatchPlayed == 3)
            {
                FacebookManager.Controller().CompleteRegistrationAfter3PvpMatch();
            }
            else
            {
                FacebookManager.Controller().CompleteRegistrationAnytime();
            }
            AnalyticsManager.Controller().EliteUser();
            FirebaseAnalytics.Controller().EliteUser();
            numberVerifyGO.SetActive(false);
            holderPanel.SetActive(false);
            // The tier is set before UpdateStatus because UpdateStatus reads GameController's
            // vipState.
            GameController.Controller().vipState = VIPState.ELITE;
            tempContoller.UpdateStatus();
            loadingGO.SetActive(false);
            // A history entry is appended and the data report saved before the report is sent to
            // the server.
            SubscriptionHistory history = new SubscriptionHistory();
            history.eventTime = System.DateTime.Now.ToString();
            history.subscriptionEvent = SubscriptionEvent.ACTIVATE;
            GameController.Controller().DataManager.AddSubscriptionHistory(history);
            AnalyticsManager.Controller().SubscriptionStatus("SUBSCRIBE");
            GameController.Controller().DataManager.SaveDataReport();
            GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);
        }
        else
        {
            ToastMessageScript.Controller().showToastOnUiThread("Process Failed! Please Try again.");
            loadingGO.SetActive(false);
        }
    }

    /// <summary>
    /// Hides children 1 and 2 of the loading object. SendOTPRoutine shows child 2 for an already
    /// registered number and child 1 for a rejected prefix. The loading object needs at least three
    /// children.
    /// </summary>
    private void ResetLoading()
    {
        loadingGO.transform.GetChild(1).gameObject.SetActive(false);
        loadingGO.transform.GetChild(2).gameObject.SetActive(false);
    }

    IEnumerator CheckOTPRoutine()
    {
        ResetLoading();
        loadingGO.SetActive(true);
        // In INPUT_OTP the field holds the code the player typed.
        VelrolorAPIController.Contoller().VerifyOTP(inputNumberTextField.text);
        yield return new WaitForSeconds(3);
        // Polls once per second with no time limit until the API controller reports the code
        // verified.
        while (VelrolorAPIController.Contoller().IsOTPVerified == false)
        {
            Debug.Log("Checking");
            yield return new WaitForSeconds(1);
        }
        numberInputPanel.SetActive(false);
        loadingGO.SetActive(false);
        verificationSucessfulGO.SetActive(true);
        yield return new WaitForSeconds(2);

        verificationSucessfulGO.SetActive(false);
        numberVerifyGO.SetActive(true);
        // The number comes from the phoneNumber field set in SendOTPRoutine, because the text
        // field now holds the code.
        phoneNumberText.text = phoneNumber;
        GameController.Controller().DataManager.GamePlayer.PhoneNumber = phoneNumber;
        GameController.Controller().DataManager.GamePlayer.IsRegistered = true;
        // A verified number makes the player PRO. The player is saved after UpdateStatus has
        // refreshed the rows.
        GameController.Controller().vipState = VIPState.PRO;
        FacebookManager.Controller().SubscribeEvent(phoneNumber);
        AnalyticsManager.Controller().ProUser();
        FirebaseAnalytics.Controller().ProUser();
        tempContoller.UpdateStatus();
        GameController.Controller().DataManager.SaveGamePlayer();

    }

    IEnumerator SendOTPRoutine()
    {
        ResetLoading();
        loadingGO.SetActive(true);
        
        Debug.LogError(inputNumberTextField.text);
        Debug.LogError(inputNumberTextField.text.Substring(0, 2));
        // Two forms are accepted. A number with the prefix, such as "8801612345678", passes
        // because Substring(2, 3) is "016". A number without it, such as "01612345678", falls to
        // the later branch and is stored as "8801612345678".
        if (inputNumberTextField.text.Substring(0, 2) == "88")
        {
            if (inputNumberTextField.text.Substring(2, 3) == "016" || inputNumberTextField.text.Substring(2, 3) == "018")
            {
                // The server lookup gets a fixed WAIT_TWO before IsNumberRegisteredBefore is read.
                GamesparksManager.SparkManager().CheckPhoneNumber(inputNumberTextField.text);
                yield return Waitings.WAIT_TWO;
                if (GamesparksManager.SparkManager().IsNumberRegisteredBefore == true)
                {
                    loadingGO.transform.GetChild(2).gameObject.SetActive(true);
                    yield return Waitings.WAIT_TWO;
                    loadingGO.transform.GetChild(2).gameObject.SetActive(true);
                    loadingGO.SetActive(false);
                    yield return null;
                }
                else
                {
                    // The number is stored before sending so that the resend and verification
                    // steps use the same value.
                    phoneNumber = inputNumberTextField.text;
                    VelrolorAPIController.Contoller().SendForOTP(phoneNumber);
                    Debug.LogError("bal");
                    yield return new WaitForSeconds(3);
                    enterNumberText.SetActive(false);
                    enterOTPText.SetActive(true);
                    // Switches to OTP mode: the field is cleared, enter stays disabled until
                    // CheckOTPAlways sees a matching code, and the auto-number button is hidden.
                    subscriptionState = SubscriptionState.INPUT_OTP;
                    inputNumberTextField.text = string.Empty;
                    enterButton.interactable = false;
                    loadingGO.SetActive(false);
                    velrolor3GButton.gameObject.SetActive(false);
                }
            }
            else
            {
                loadingGO.transform.GetChild(2).gameObject.SetActive(false);
                loadingGO.transform.GetChild(1).gameObject.SetActive(true);
                yield return Waitings.WAIT_TWO;
                loadingGO.transform.GetChild(1).gameObject.SetActive(true);
                loadingGO.SetActive(false);
                yield return null;

            }
     
        }
        else if(inputNumberTextField.text.Substring(0,3) == "016" || inputNumberTextField.text.Substring(0, 3) == "018")
        {
            // A number typed without the prefix gets "88" prepended, for both the lookup and the
            // stored value.
            GamesparksManager.SparkManager().CheckPhoneNumber("88" + inputNumberTextField.text);
            yield return Waitings.WAIT_TWO;
            if (GamesparksManager.SparkManager().IsNumberRegisteredBefore == true)
            {
                loadingGO.transform.GetChild(2).gameObject.SetActive(true);
                yield return Waitings.WAIT_TWO;
                loadingGO.transform.GetChild(2).gameObject.SetActive(true);
                loadingGO.SetActive(false);
                yield return null;
            }
            else
            {
                phoneNumber = "88" + inputNumberTextField.text;
                VelrolorAPIController.Contoller().SendForOTP(phoneNumber);
                Debug.LogError("bal");
                yield return new WaitForSeconds(3);
                enterNumberText.SetActive(false);
                enterOTPText.SetActive(true);
                subscriptionState = SubscriptionState.INPUT_OTP;
                inputNumberTextField.text = string.Empty;
                enterButton.interactable = false;
                loadingGO.SetActive(false);
                velrolor3GButton.gameObject.SetActive(false);
            }
        }
        else
        {
            // Neither accepted form matched, so child 1 is shown for WAIT_TWO and the loading view
            // then closes.
            loadingGO.transform.GetChild(2).gameObject.SetActive(false);
            loadingGO.transform.GetChild(1).gameObject.SetActive(true);
            yield return Waitings.WAIT_TWO;
            loadingGO.transform.GetChild(1).gameObject.SetActive(true);
            loadingGO.SetActive(false);
            yield return null;

        }
    }

    /// <summary>
    /// Opens number entry in INPUT_NUMBER with the field prefilled with "88", which matches the
    /// first accepted form.
    /// </summary>
    public void ActivateEnterNumberState()
    {
        holderPanel.SetActive(true);
        numberInputPanel.SetActive(true);
        subscriptionState = SubscriptionState.INPUT_NUMBER;
        inputNumberTextField.text = "88";
    }

    /// <summary>
    /// Sets whether enterButton is clickable for the current mode. In INPUT_OTP, non-empty text
    /// must equal SubscriptionStatus.status from the API controller, and invalidGameobject shows
    /// when it does not. In INPUT_NUMBER, 11 or more characters are needed. Any other case disables
    /// the button.
    /// </summary>
    public void CheckOTPAlways()
    {
        Debug.LogError(subscriptionState);
        if (subscriptionState == SubscriptionState.INPUT_OTP && inputNumberTextField.text.Length > 0)
        {
            Debug.LogError("Checking");
            if (VelrolorAPIController.Contoller().SubscriptionStatus.status != inputNumberTextField.text)
            {
                Debug.LogError("Its herasdfasdfe");
                invalidGameobject.SetActive(true);
                enterButton.interactable = false;
            }
            else
            {
                Debug.LogError("Its here");
                invalidGameobject.SetActive(false);
                enterButton.interactable = true;
            }
        }else if(subscriptionState == SubscriptionState.INPUT_NUMBER && inputNumberTextField.text.Length >= 11)
        {
            Debug.LogError("Its herdfsadfasdfe");
            enterButton.interactable = true;
        }
        else
        {
            Debug.LogError("Its asdfadsfasdfhere");
            enterButton.interactable = false;
        }

    }

    /// <summary>
    /// Opens the subscribe confirmation with the stored number shown. Its subscribeButton starts
    /// SubscribeRoutine.
    /// </summary>
    public void SubscribeState()
    {
        holderPanel.SetActive(true);
        numberVerifyGO.SetActive(true);
        phoneNumberText.text = GameController.Controller().DataManager.GamePlayer.PhoneNumber;
    }

}
