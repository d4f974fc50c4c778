/*
 * Popup for scrapping a chest, opened by SetInfo with the chest's name and sprite. Scrap hides the
 * first view, plays the tier's particles and reports the scrap to analytics, then shows the final
 * view with the chest and a coin. Collect hides everything and raises OnScrapDoneEvent. Close
 * plays the exit animation and hides the popup without raising that event.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ScrapPopUp : MonoBehaviour
{
    public GameObject holder;
    public Image chestImage;
    public TextMeshProUGUI chestName;
    public TextMeshProUGUI scrapValue;
    public Button scrapButton;
    public Button closeButton;
    public Button collectButton;
    public ParticleSystem bronzeParticleSystem;
    public ParticleSystem silverParticleSystem;
    public ParticleSystem goldParticleSystem;
    public ParticleSystem platinumParticleSystem;
    public GameObject allGo;
    public GameObject finalGo;
    public Image backgroundImage;
    public Animator popUpAnimator;
    public Image finalChestImage;
    public GameObject finalCoinGo;
    public UnityEvent OnScrapDoneEvent;

    private ChestBase chestBase;

    private void Start()
    {
        scrapButton.onClick.AddListener(() =>
        {
            StartCoroutine(ScrapRoutine());
        });

        closeButton.onClick.AddListener(() =>
        {
            StartCoroutine(CloseRoutine());
        });

        collectButton.onClick.AddListener(() =>
        {
            holder.SetActive(false);
            ResetPopUp();
            backgroundImage.enabled = false;
            OnScrapDoneEvent.Invoke();
        });
    }

    private IEnumerator CloseRoutine()
    {
        // The popup hides only after a wait so the Exit animation can play; SetInfo turns allGo
        // back on for the next use.
        popUpAnimator.SetTrigger("Exit");
        yield return Waitings.WAIT_POINT_FIVE;
        holder.SetActive(false);
        backgroundImage.enabled = false;
    }

    private void ResetPopUp()
    {
        allGo.SetActive(false);
        finalGo.SetActive(false);
    }

    private IEnumerator ScrapRoutine()
    {
        yield return Waitings.END_OF_FRAME;
        allGo.SetActive(false);
        bronzeParticleSystem.gameObject.SetActive(true);

        // The particle system is chosen by chest tier; other types play none.
        if (chestBase.ChestType == ChestType.BRONZE)
        {
            bronzeParticleSystem.gameObject.SetActive(true);
            bronzeParticleSystem.Play();
        }
        else if (chestBase.ChestType == ChestType.SILVER)
        {
            silverParticleSystem.gameObject.SetActive(true);
            silverParticleSystem.Play();
        }
        else if (chestBase.ChestType == ChestType.GOLD)
        {
            goldParticleSystem.gameObject.SetActive(true);
            goldParticleSystem.Play();
        }
        else if (chestBase.ChestType == ChestType.PLATINUM)
        {
            platinumParticleSystem.gameObject.SetActive(true);
            platinumParticleSystem.Play();
        }

        // The scrap is reported to analytics before the final view appears.
        AnalyticsManager.Controller().ChestScrapedWithType(chestBase.ChestType);
        yield return Waitings.WAIT_POINT_SEVEN;
        // ResetPopUp clears both finalGo and allGo on collect, ready for the next SetInfo.
        finalGo.SetActive(true);
        finalCoinGo.SetActive(true);
        finalChestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chestBase.ChestType);
    }

    public void SetInfo(ChestBase chestBase)
    {
        // ScrapRoutine reads the stored chest, so SetInfo must run before the scrap button is
        // pressed.
        this.chestBase = chestBase;

        backgroundImage.enabled = true;
        holder.SetActive(true);
        allGo.SetActive(true);
        chestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chestBase.ChestType);
        chestName.text = chestBase.Name;
    }
}
