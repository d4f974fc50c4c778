/*
 * Popup that confirms a coin pack. ShowCoinPopUp fills the text, price and image from a
 * ShopItemBase, opens the popup and pushes it onto the HUD back stack. The close button, the buy
 * button and the HUD back button all pop that stack and close the popup through Deactive, which
 * also asks UniversalCoinController to play its coin particles. This popup registers only with the
 * HUD stack, not with BackButtonController.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CoinBuyPopUp : MonoBehaviour, IHUDBackUser
{
    [Header("Coin Buy Pop Up")]
    public GameObject popUpGO;

    public TextMeshProUGUI itemValue, itemPrice;

    public Image itemImage;

    public Button closePopup, buyButton;

    public UniversalCoinController universalCoinController;

    private void Start()
    {
        closePopup.onClick.AddListener(() =>
        {
            HUD.Controller().PopBackSubscriber();
            Deactive();
        });

        // Buying here closes the popup in the same way as the close button.
        buyButton.onClick.AddListener(() =>
        {
            HUD.Controller().PopBackSubscriber();
            Deactive();
        });
    }

    public void ShowCoinPopUp(ShopItemBase shopItemBase)
    {
        popUpGO.SetActive(true);
        itemValue.text = "Buy " + shopItemBase.ItemAmount.ToString() + " coins";
        // The price shown is the item's VelrolorPointPrice.
        itemPrice.text = shopItemBase.VelrolorPointPrice.ToString();
        itemImage.sprite = shopItemBase.ItemImage;

        HUD.Controller().PushBackSubscriber(this);
    }

    internal void Activate()
    {
        popUpGO.SetActive(true);
    }

    internal void Deactive()
    {
        universalCoinController.CoinParticlePlay();
        popUpGO.SetActive(false);
    }

    public void HudBackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        Deactive();
    }
}
