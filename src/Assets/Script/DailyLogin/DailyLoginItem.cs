/*
 * Drives one day tile of the daily-login panel. SetInfo binds the day's reward data and the
 * controller, shows a 1-based day label and disables the collect button; OpenForToday later
 * enables the button and plays the particles. Clicking collect consumes the day's reward, shows
 * the collected marker and tells the controller. SetInfo must run before any click or
 * IncreaseReward, since both use the stored day.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DailyLoginItem : MonoBehaviour
{
    public TextMeshProUGUI dayText;
    public TextMeshProUGUI coinText;
    public TextMeshProUGUI energyText;
    public TextMeshProUGUI velrolorPointText;
    public Button collectButton;
    public GameObject collectedGo;
    public List<ParticleSystem> particleList;

    private DailyDayBase dailyDay;
    private DailyLoginController controller;

    void Start()
    {
        collectButton.onClick.AddListener(() =>
        {
            // Turned off first so a second click cannot consume the same reward again.
            collectButton.interactable = false;
            dailyDay.Consume();
            collectedGo.SetActive(true);
            controller.RewardCollected();
        });
    }

    public void SetInfo(DailyDayBase dailyDay, DailyLoginController controller, int index)
    {
        this.dailyDay = dailyDay;
        this.controller = controller;
        // The index is zero-based, so index 0 shows "Day 1".
        dayText.text = "Day " + (index + 1);
        collectButton.interactable = false;
        collectedGo.SetActive(false);
        UpdateRewardText();
    }

    public void AlreadyCollected()
    {
        collectedGo.SetActive(true);
    }

    public void OpenForToday()
    {
        collectButton.interactable = true;
        for (int i = 0; i < particleList.Count; i++)
        {
            particleList[i].gameObject.SetActive(true);
            particleList[i].Play();
        }
    }

    public void IncreaseReward()
    {
        dailyDay.IncreaseReward();
        UpdateRewardText();
    }

    public void DeactiveAllParticle()
    {
        for (int i = 0; i < particleList.Count; i++)
        {
            particleList[i].Stop();
            particleList[i].gameObject.SetActive(false);
        }
    }

    private void UpdateRewardText()
    {
        coinText.text = dailyDay.CoinReward.Value.ToString();
        energyText.text = dailyDay.EnergyReward.Value.ToString();
        velrolorPointText.text = dailyDay.VelrolorPoint.Value.ToString();
    }
}
