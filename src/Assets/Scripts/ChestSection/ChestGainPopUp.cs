/*
 * Shows a chest the player has just gained. SetPopUp stores the chest and its controller, and OK
 * and close only work correctly after this call, because both listeners read those stored fields.
 * OK places the chest through ChestController.SetChestToSlot, while close discards it; either one
 * hides the popup.
 */
using System. Collections;
using System. Collections. Generic;
using TMPro;
using UnityEngine;
using UnityEngine. UI;

public class ChestGainPopUp : MonoBehaviour {
    public GameObject holderGo;
    public Button okButton;
    public Button closeButton;
    public TextMeshProUGUI chestName;
    public Image chestImage;

    public Image background;

    private  ChestController chestController;
    private  ChestBase chestBase;
    private IAudioController audioController;
    void Awake()
    {
        audioController=AudioController.GetAudioController();
    }
    void Start () {
        // The chest reaches a slot only through this button; closing drops it.
        okButton. onClick. AddListener (()=>{
            chestController. SetChestToSlot (chestBase);
            holderGo. SetActive(false);
            background.enabled=false;
        });

        closeButton.onClick.AddListener(()=>{
            holderGo.SetActive(false);
            background.enabled=false;
        });
    }
    public void SetPopUp (ChestBase chestBase, ChestController chestController) {
        this.chestController = chestController;
        this.chestBase = chestBase;
        holderGo.SetActive (true);
        background.enabled=true;
        // The holder appears at once, and the image, name and scroll sound come after a short
        // wait.
        StartCoroutine(WaitAndSet());
    }

    IEnumerator WaitAndSet()
    {
        yield return Waitings.WAIT_POINT_SIX;
        chestImage.gameObject.SetActive(true);
        chestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chestBase.ChestType);
        chestName.text = chestBase.Name;
        audioController.PlayCommonSound(CommonSounds.Scroll);
    }
}
