/*
 * Runs the coin tab of the universal shop. ActivateCoinBuy waits, shows the coin holder, plays
 * each item's entry animation in turn, fills the items with coin packs and registers with both
 * back stacks. A back press from either the HUD or the device pops both stacks and asks the
 * sibling UniversalShopController to close the coin panel. It also resets the HUD state and hides
 * the back button. ResetCoinShop plays the exit animations in turn, hides the holder and reports
 * CoinResetDone to the shop controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UniversalCoinController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber
{
    public GameObject coinBuyHolder;

    public List<UniversalCoinItem> coinItemList;

    ShopDataFactory shopDataFactory;

    UniversalShopController universalShopController;

    public CoinBuyPopUp coinBuyPopUp;

    public List<Animator> coinAnimItemList;

    public Button buyButton;

    int ANIM_ENTRY = Animator.StringToHash("Entry");
    int ANIM_EXIT = Animator.StringToHash("Exit");


    public void ShowCoinPopUp(ShopItemBase shopItemBase)
    {
        CoinParticleStop();


        coinBuyPopUp.ShowCoinPopUp(shopItemBase);
    }

    private void Awake()
    {
        shopDataFactory = GameController.Controller().DataManager.ShopDataFactory;

        // UniversalShopController must be on the same GameObject.
        universalShopController = GetComponent<UniversalShopController>();
    }

    void Start()
    {
        buyButton.onClick.AddListener(() =>
        {
            Debug.Log("BUy done");
            // Closes the popup through Deactive alone.
            coinBuyPopUp.Deactive();
        });
    }

    public void ActivateCoinBuy()
    {
        StartCoroutine(Activate());
    }

    IEnumerator Activate()
    {
        yield return Waitings.WAIT_POINT_THREE;
        coinBuyHolder.SetActive(true);

        // Staggers the entry animations by Waitings.WAIT_POINT_ONE per item.
        for (int i = 0; i < coinAnimItemList.Count; i++)
        {
            coinAnimItemList[i].SetTrigger(ANIM_ENTRY);
            yield return Waitings.WAIT_POINT_ONE;
        }

        SetCoinInfo();
        HUD.Controller().PushBackSubscriber(this);
        BackButtonController.backController.AddSubscriber(this);

        yield return Waitings.END_OF_FRAME;
    }

    void SetCoinInfo()
    {
        for (int i = 0; i < coinItemList.Count; i++)
        {
            // Item i gets coin pack i, so the pack list needs at least as many entries as
            // coinItemList.
            coinItemList[i].SetData(shopDataFactory.GetCoinPackList()[i], this);
        }
    }

    public void HudBackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        BackButtonController.backController.PopBackButtonSubscriber();
        universalShopController.CloseCoinPanel();
        // Returns the HUD to NONE, so the coin button can open the shop again.
        HUD.Controller().ResetHudState();
        HUD.Controller().DeActivateBackButton();
    }

    public void ResetCoinShop()
    {
        StartCoroutine(Reset());
    }

    IEnumerator Reset()
    {
        for (int i = 0; i < coinAnimItemList.Count; i++)
        {
            coinAnimItemList[i].SetTrigger(ANIM_EXIT);
            yield return Waitings.WAIT_POINT_ONE;
        }
        yield return Waitings.WAIT_POINT_THREE;
        coinBuyHolder.SetActive(false);

        // The shop controller is told only after the holder is hidden.
        universalShopController.CoinResetDone();
    }

    public void CoinParticlePlay()
    {
    }

    public void CoinParticleStop()
    {
    }

    public void BackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        BackButtonController.backController.PopBackButtonSubscriber();
        universalShopController.CloseCoinPanel();
        HUD.Controller().ResetHudState();
        HUD.Controller().DeActivateBackButton();
    }
}
