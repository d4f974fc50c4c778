/*
 * Scene-persistent hub for shared pop-ups: loading overlays, the no-internet and subscriber
 * panels, the coin and Pechanium shops, the friend list, the friend-challenge prompt and a confirm
 * dialog. The first instance is published through Controller. Most methods just show or hide a
 * panel or forward to the sub-controller that owns it. ActivateConfirmPanel fills the confirm
 * dialog and stores the IConfirmUser; the dialog's confirm and cancel buttons hide it and call
 * back that user.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UniversalPopUp : MonoBehaviour
{
    private static UniversalPopUp controller;

    /// <summary>
    /// Fields are grouped under inspector headers by pop-up.
    /// </summary>
    [Header("Loading")]
    public GameObject loadingPanel;
    public GameObject normalLoadingPanel;

    [Header("Network")]
    public InternetPanelController internetPanelController;
    public VelrolorSubscriberPanel velrolorSubscriberPanel;

    [Header("Shop")]
    public GameObject shopBackground;
    public UniversalCoinController universalCoinController;
    public UniversalPechaController universalPechaController;

    [Header("Social")]
    public FriendListController friendListController;
    public GameObject fbChallengePanel;
    public Button acceptChallengeButton;
    public Button declineChallengeButton;

    [Header("Confirm Pop Up")]
    public GameObject confirmPanel;
    public TextMeshProUGUI confirmItemName;
    public TextMeshProUGUI confirmItemQuantity;
    public TextMeshProUGUI confirmItemCost;
    public Image confirmItemImage;
    public Image confirmCurrencyImage;
    public Button confirmButton;
    public Button cancelButton;

    /// <summary>
    /// Set by ActivateConfirmPanel; a confirm or cancel press before any such call would meet null.
    /// </summary>
    private IConfirmUser confirmUser;

    public static UniversalPopUp Controller()
    {
        return controller;
    }

    private void Awake()
    {
        if (controller == null)
        {
            controller = this;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        confirmButton.onClick.AddListener(() =>
        {
            // Hiding before the callback lets the callback open a new confirm dialog without it
            // being hidden straight after.
            confirmPanel.SetActive(false);
            confirmUser.ConfirmPressed();
        });

        cancelButton.onClick.AddListener(() =>
        {
            confirmPanel.SetActive(false);
            confirmUser.CancelPressed();
        });

        acceptChallengeButton.onClick.AddListener(() =>
        {
            fbChallengePanel.SetActive(false);
            // Only accepting contacts the server manager; declining just hides the prompt.
            GamesparksManager.SparkManager().AcceptChallenge();
        });

        declineChallengeButton.onClick.AddListener(() =>
        {
            fbChallengePanel.SetActive(false);
        });
    }

    public void ActivateLoading()
    {
        loadingPanel.SetActive(true);
    }

    public void DeactivateLoading()
    {
        loadingPanel.SetActive(false);
    }

    public void ActivateNormalLoading()
    {
        normalLoadingPanel.SetActive(true);
    }

    public void DeactivateNormalLoading()
    {
        normalLoadingPanel.SetActive(false);
    }

    public void ActivateInternetPanel()
    {
        internetPanelController.ActivateNoInternetPanel();
    }

    public void DeactivateInternetPanel()
    {
        internetPanelController.DeActivateNoInternetPanel();
    }

    public void AccessRestrictedSection()
    {
        velrolorSubscriberPanel.AccessRerstricted();
    }

    public void ActivateUniversalShop(string shopType)
    {
        shopBackground.SetActive(true);

        // Exact, case-sensitive match; any other type shows the background with no shop opened.
        if (shopType == "COIN")
        {
            universalCoinController.ActivateCoinBuy();
        }
        else if (shopType == "PECHANIUM")
        {
            universalPechaController.ActivatePechaBuy();
        }
    }

    public void DeactivateShopBackground()
    {
        shopBackground.SetActive(false);
    }

    public void ActivateFriendList()
    {
        friendListController.ActivateFriendList();
    }

    public void DeactivateFriendList()
    {
        friendListController.DeactivateFriendList();
    }

    public void SwitchingStateFriendToShop()
    {
        // Pops the top entry of both the HUD stack and the back-button stack, which assumes the
        // friend list is the top entry of each.
        HUD.Controller().PopBackSubscriber();
        BackButtonController.backController.PopBackButtonSubscriber();
    }

    public void ActivateFbChallenge(string challengerId)
    {
        fbChallengePanel.SetActive(true);
    }

    public void ActivateConfirmPanel(ConfirmData confirmData, IConfirmUser user)
    {
        // Stored before showing, so the buttons call back whoever made the latest request.
        this.confirmUser = user;
        confirmItemName.text = confirmData.itemName;
        confirmItemQuantity.text = confirmData.itemQuantity;
        confirmItemCost.text = confirmData.itemCost;
        confirmItemImage.sprite = confirmData.itemSprite;
        confirmCurrencyImage.sprite = confirmData.itemCurrency;
        // Shown last, after every field is filled.
        confirmPanel.SetActive(true);
    }
}
