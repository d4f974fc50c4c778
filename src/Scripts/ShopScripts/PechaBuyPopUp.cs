/*
 * Popup that confirms a pechanium pack. ShowPechaPopUp fills it from a ShopItemBase, stores the
 * IPechaBuyUser and pushes the popup onto the HUD back stack. The payment button forwards to that
 * user's GPButtonPressed. The close button and the HUD back button pop the stack and close the
 * popup, which plays the pechanium particles.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PechaBuyPopUp : MonoBehaviour, IHUDBackUser
{
    [Header("Confirm Pop Up")]
    public GameObject confirmPopUpGO;

    public TextMeshProUGUI pechaValue, playStorePrice;

    public Button playStoreButton, gpIAPButton, confirmClose;

    public Image itemImage;

    public UniversalPechaController universalPechaController;

    /// <summary>
    /// Set by ShowPechaPopUp and called by the payment button, so the popup must be shown through
    /// ShowPechaPopUp first.
    /// </summary>
    IPechaBuyUser user;

    private void Start()
    {
        gpIAPButton.onClick.AddListener(() =>
        {
            user.GPButtonPressed();
        });

        confirmClose.onClick.AddListener(() =>
        {
            HUD.Controller().PopBackSubscriber();
            Deactive();
        });

    }

    public void Deactive()
    {
        universalPechaController.PechaParticlePlay();
        confirmPopUpGO.SetActive(false);
    }

    public void ShowPechaPopUp(ShopItemBase shopItemBase, IPechaBuyUser user)
    {
        this.user = user;
        confirmPopUpGO.SetActive(true);
        pechaValue.text = "Buy " + shopItemBase.ItemAmount.ToString() + " pechanium";
        // The price is the VelrolorPointPrice with a dollar sign added; for example, 2 shows as
        // 2$.
        playStorePrice.text = shopItemBase.VelrolorPointPrice.ToString() + "$";
        itemImage.sprite = shopItemBase.ItemImage;

        HUD.Controller().PushBackSubscriber(this);
    }

    public void HudBackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        Deactive();
    }
}
