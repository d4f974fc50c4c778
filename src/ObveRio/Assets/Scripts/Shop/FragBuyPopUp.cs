/*
 * Popup for a fragment pack: it shows the pack's price, total fragment value and the chance of
 * each of the five fragment kinds, and buys the pack for Pecha. packItem must be called with a
 * pack before the buy button is pressed, since the handler reads the stored pack. Closing, by the
 * close button or after a purchase, plays the Exit trigger and hides the panel after a wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class FragBuyPopUp : MonoBehaviour{
    public GameObject popUpPanel;
    public Button close;
    public Button buy;

    public TextMeshProUGUI price;
    public TextMeshProUGUI fragValue;
    public TextMeshProUGUI green;
    public TextMeshProUGUI yellow;
    public TextMeshProUGUI ruby;
    public TextMeshProUGUI purple;
    public TextMeshProUGUI blue;

    public Image background;

    public Animator holderAnim;

    FragmentPackBase fragPackBase;

    private void Start()
    {
        close.onClick.AddListener(() => StartCoroutine(Close()));

        buy.onClick.AddListener(() =>
        {
            // A purchase deducts the price from the Pecha balance, adds the value of each of the
            // five fragment entries to the player's fragment currency, saves the player and then
            // closes.
            HUD.Controller().DeductPechaWithAnimation(fragPackBase.FragmentItemPrice);
            GameController.Controller().DataManager.GamePlayer.Inventroy.DeductPecha(fragPackBase.FragmentItemPrice);
            FragmentCurrencyData fragments = GameController.Controller().DataManager.GamePlayer.FragmentCurrencyData;
            fragments.AddFragmentValue(fragPackBase.ArmourFragment.FragmentType, fragPackBase.ArmourFragment.FragmentItemValue);
            fragments.AddFragmentValue(fragPackBase.BatFragment.FragmentType, fragPackBase.BatFragment.FragmentItemValue);
            fragments.AddFragmentValue(fragPackBase.DressFragment.FragmentType, fragPackBase.DressFragment.FragmentItemValue);
            fragments.AddFragmentValue(fragPackBase.HeadFragment.FragmentType, fragPackBase.HeadFragment.FragmentItemValue);
            fragments.AddFragmentValue(fragPackBase.ShoeFragment.FragmentType, fragPackBase.ShoeFragment.FragmentItemValue);
            GameController.Controller().DataManager.SaveGamePlayer();
            StartCoroutine(Close());
        });
    }

    public void packItem(FragmentPackBase fragPackBase)
    {
        this.fragPackBase = fragPackBase;

        price.text = fragPackBase.FragmentItemPrice.ToString();

        fragValue.text = fragPackBase.FragmentItemValue.ToString();
        // Each colour label shows one fragment's probability: green shoe, yellow dress, ruby
        // armour, purple bat, blue head.
        green.text = fragPackBase.ShoeFragment.FragProbabilty.ToString();
        yellow.text = fragPackBase.DressFragment.FragProbabilty.ToString();
        ruby.text = fragPackBase.ArmourFragment.FragProbabilty.ToString();
        purple.text = fragPackBase.BatFragment.FragProbabilty.ToString();
        blue.text = fragPackBase.HeadFragment.FragProbabilty.ToString();
    }

    public void popUpActive()
    {
        popUpPanel.SetActive(true);
        background.enabled = true;
    }
    IEnumerator Close()
    {
        holderAnim.SetTrigger("Exit");
        // The panel stays active until the Exit animation has had the WAIT_POINT_FIVE wait to
        // play.
        yield return Waitings.WAIT_POINT_FIVE;
        popUpPanel.SetActive(false);
        background.enabled = false;
    }
}
