/*
 * Shows an energy offer panel when the player's inventory reports playable energy. Closing returns
 * to map selection, and the get button requests a rewarded ad, passing this panel as its
 * IVideoUser. When the ad reports completion, VideoCompleted adds 50 energy, hides the panel and
 * briefly shows a reward panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnergyNotificationPanel : MonoBehaviour,IVideoUser {

    public Button closeButton;
    public Button getEngeryButton;

    public GameObject holder;
    public Image backgroundImage;

    public GameObject rewardPanel;

    GameController gameController;

    void Awake()
    {
        gameController = GameController.Controller();
    }
	void Start () {

        Debug.Log(gameController.DataManager.GamePlayer.Inventroy.Energy);
        if (gameController.DataManager.GamePlayer.Inventroy.isPlayableEnergy()) {
            holder.gameObject.SetActive(true);
            backgroundImage.enabled = true;
        }

        closeButton.onClick.AddListener(() => {
            gameController.GoToMapselection();
        });

        getEngeryButton.onClick.AddListener(() => {
            AdController.GetAdController().ShowAd(this, "energygain");
        }); 
	}

    public void VideoCompleted()
    {
        Debug.Log("Video Completed!!");
        GameController.Controller().DataManager.GamePlayer.Inventroy.AddEnergy(50);
        holder.gameObject.SetActive(false);
        backgroundImage.enabled = false;

        // The coroutine runs on this component, so disabling this GameObject during the wait would
        // leave rewardPanel shown.
        StartCoroutine(RewardPanel());
    }

    IEnumerator RewardPanel()
    {
        rewardPanel.SetActive(true);
        yield return Waitings.WAIT_ONE;
        rewardPanel.SetActive(false);
    }

}
