/*
 * UI row for one coin pack. SetData fills the texts and image from a ShopItemBase and keeps both
 * the item and the controller, and the buy button, wired in Start, passes that stored item to the
 * controller's coin pop-up at click time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UniversalCoinItem : MonoBehaviour
{
    public TextMeshProUGUI itemValue;
    public TextMeshProUGUI velrolorPriceText;
    public TextMeshProUGUI takaPriceText;
    public Image itemImage;
    public Button buyButton;

    UniversalCoinController controller;
    ShopItemBase shopItemBase;

    void Start()
    {
        buyButton.onClick.AddListener(() =>
        {
            controller.ShowCoinPopUp(shopItemBase);
        });
    }

    public void SetData(ShopItemBase shopItemBase, UniversalCoinController controller)
    {
        this.controller = controller;
        this.shopItemBase = shopItemBase;
        itemValue.text = shopItemBase.ItemAmount.ToString();
        velrolorPriceText.text = shopItemBase.VelrolorPointPrice.ToString();
        itemImage.sprite = shopItemBase.ItemImage;
        // TakaPrice is a float, so 0.5 shows as 0.5 and 1 shows as 1.
        takaPriceText.text = shopItemBase.TakaPrice.ToString();
    }
}
