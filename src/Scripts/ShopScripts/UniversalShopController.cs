/*
 * Passes coin-shop closing to the UniversalCoinController on the same GameObject, and hides the
 * shop background once told the reset is done.
 */
using UnityEngine;

public class UniversalShopController : MonoBehaviour
{
    UniversalCoinController universalCoinController;

    private void Awake()
    {
        universalCoinController = GetComponent<UniversalCoinController>();
    }

    public void CloseCoinPanel()
    {
        universalCoinController.ResetCoinShop();
    }

    public void CoinResetDone()
    {
        UniversalPopUp.Controller().DeactivateShopBackground();
    }
}
