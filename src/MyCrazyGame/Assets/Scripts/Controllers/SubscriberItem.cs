/*
 * One tier row of the subscription screen. SubscriptionSceneController holds three of them:
 * normal, pro and elite. Start forwards button clicks to UnityEvents set in the inspector and
 * skips any button left unassigned. The unsubscribe confirmation is handled here by swapping
 * middlePanel for unsubscribePanel. The public state methods only toggle which buttons, panels and
 * phone text are visible. The scene controller calls them in combinations to show the player's
 * tier, and the phone text is always read from the saved player data.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SubscriberItem : MonoBehaviour
{
    public GameObject selectedImage;
    public Button registerButton;
    public Button subscribeButton;
    public Button unsubscribeButton;
    public Button yesButton;
    public Button noButton;
    public GameObject middlePanel;
    public GameObject unsubscribePanel;
    public TextMeshProUGUI phoneNumber;
    public Button editNumberButton;
    public Button transferButton;
    public GameObject warning;

    /// <summary>
    /// The register button and the edit-number button both raise OnRegisterCallEvent.
    /// </summary>
    public UnityEvent OnRegisterCallEvent;
    public UnityEvent OnSubscribeButtonPressed;
    public UnityEvent OnUnsubscribeButtonPressed;
    public UnityEvent OnTransferButtonPressed;
    
    
    // Start is called before the first frame update
    void Start()
    {
        if (registerButton != null)
        {
            registerButton.onClick.AddListener(() =>
            {
                OnRegisterCallEvent.Invoke();
            });
        }
        if(subscribeButton != null)
        {
            subscribeButton.onClick.AddListener(() => {
                OnSubscribeButtonPressed.Invoke();
            });
        }
        if(unsubscribeButton != null)
        {
            // Unsubscribe first shows a confirmation panel. OnUnsubscribeButtonPressed is raised
            // only from yesButton.
            unsubscribeButton.onClick.AddListener(() =>
            {
                middlePanel.SetActive(false);
                unsubscribePanel.SetActive(true);
            });
        }

        if (yesButton != null)
        {
            yesButton.onClick.AddListener(() => {
                OnUnsubscribeButtonPressed.Invoke();
            });
        }

        if(noButton != null)
        {
            // Cancelling restores the same panel pair that InitialState sets.
            noButton.onClick.AddListener(() => {
                middlePanel.SetActive(true);
                unsubscribePanel.SetActive(false);
            });
        }

        if (editNumberButton != null)
        {
            editNumberButton.onClick.AddListener(() =>
            {   
                OnRegisterCallEvent.Invoke();
            });
        }

        if(transferButton != null)
        {
            transferButton.onClick.AddListener(() => {
                OnTransferButtonPressed.Invoke();
            });
        }

    }

    /// <summary>
    /// Makes the phone text visible and fills it with the number stored on the player.
    /// </summary>
    public void ActivatePhoneNumber()
    {
        if (phoneNumber.gameObject != null)
        {
            phoneNumber.gameObject.SetActive(true);
            phoneNumber.text = GameController.Controller().DataManager.GamePlayer.PhoneNumber;
        }
    } 

    public void SelectedState()
    {
        selectedImage.SetActive(true);
    }

    public void DeselectState()
    {
        selectedImage.SetActive(false);
    }

    /// <summary>
    /// Hides the transfer button and its warning together. DeactiveTransferState does the same
    /// after checking the button object.
    /// </summary>
    public void DeactivateTransfer()
    {
        transferButton.gameObject.SetActive(false);
        warning.SetActive(false);
    }
    
    /// <summary>
    /// Layout for a registered player: register and unsubscribe are hidden, while subscribe, edit
    /// number and the phone number are shown.
    /// </summary>
    public void RegisteredState()
    {
        unsubscribeButton.gameObject.SetActive(false);
        registerButton.gameObject.SetActive(false);
        subscribeButton.gameObject.SetActive(true);
        editNumberButton.gameObject.SetActive(true);
        phoneNumber.gameObject.SetActive(true);
        if (phoneNumber != null)
        {
            phoneNumber.text = GameController.Controller().DataManager.GamePlayer.PhoneNumber;
        }

    }

    /// <summary>
    /// Layout for an active subscription: only the unsubscribe button and the phone number stay
    /// visible.
    /// </summary>
    public void UnSubscribeState()
    {
        registerButton.gameObject.SetActive(false);
        subscribeButton.gameObject.SetActive(false);
        editNumberButton.gameObject.SetActive(false);
        unsubscribeButton.gameObject.SetActive(true);
        phoneNumber.gameObject.SetActive(true);
        if (phoneNumber != null)
        {
            phoneNumber.text = GameController.Controller().DataManager.GamePlayer.PhoneNumber;
        }
    }

    /// <summary>
    /// Undoes the confirmation panel swap and clears the highlight. Button visibility is left as it
    /// was.
    /// </summary>
    public void InitialState()
    {
        middlePanel.SetActive(true);
        unsubscribePanel.SetActive(false);
        DeselectState();
    }

    /// <summary>
    /// Hides every action button and the number, so the row offers nothing. The transfer button and
    /// warning are not touched here.
    /// </summary>
    public void NoState()
    {
        middlePanel.SetActive(true);
        unsubscribePanel.SetActive(false);
        registerButton.gameObject.SetActive(false);
        subscribeButton.gameObject.SetActive(false);
        unsubscribeButton.gameObject.SetActive(false);
        phoneNumber.gameObject.SetActive(false);
        editNumberButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Used after a transfer, together with NoState, so the register button is the row's only
    /// action.
    /// </summary>
    public void ActivateRegisterButton()
    {
        registerButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the transfer button and its warning as a pair.
    /// </summary>
    public void TransferState()
    {
        if(transferButton.gameObject != null)
        {
            transferButton.gameObject.SetActive(true);
            warning.SetActive(true);
        }
    }

    public void DeactiveTransferState()
    {
        if(transferButton.gameObject != null)
        {
            transferButton.gameObject.SetActive(false);
            warning.SetActive(false);
        }
    }
}
