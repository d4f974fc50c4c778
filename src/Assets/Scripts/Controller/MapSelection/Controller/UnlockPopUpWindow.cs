/*
 * Popup for buying a locked area. SetInfo records the DivisionAreaItem, and the buy button closes
 * the window and then calls its AreaBuyProcess, so SetInfo must run before buy is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockPopUpWindow : MonoBehaviour
{

    public Button buyButton;
    private DivisionAreaItem controller;
    public Button closeButton;
    public Text coinValue;

    private void Start()
    {
        closeButton.onClick.AddListener(() => {
            DeactiveWindow();
        });

        buyButton.onClick.AddListener(() => {
            DeactiveWindow();
            controller.AreaBuyProcess();
        });

    }

    public void SetInfo(DivisionAreaItem controller)
    {
        this.controller = controller;


    }

    public void ActiveWindow()
    {
        this.gameObject.SetActive(true);
    }

    public void DeactiveWindow()
    {
        this.gameObject.SetActive(false);
    }
}
