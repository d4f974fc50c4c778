/*
 * Shows a waiting panel while a challenge to a friend is pending. ActivateWaitingPanel fills in
 * the friend's name, requests the profile picture and starts a 30-second countdown that Update
 * advances each frame. When the time runs out, or when cancel is pressed, the incomplete challenge
 * is deleted through GamesparksManager and the panel is hidden; on timeout the hiding waits
 * Waitings.WAIT_TWO.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using TMPro;

public class ChallengeWaitingPanel : MonoBehaviour
{
    public Image panelBackground, opponentProPic;
    public GameObject holder, timerGo, staticTextGo;
    public TextMeshProUGUI playerName;

    public Image fillImage;

    float waitingTime;
    bool startTimer = false;
    public Button cancelButton;
    public TextMeshProUGUI timerText, notifyText;
    readonly int TOTAL_WAIT_TIME = 30;
    string fbId = string.Empty;
    // Use this for initialization
    void Start()
    {
        cancelButton.onClick.AddListener(()=> {

            DeactiveWaitingPanel();
            GamesparksManager.SparkManager().DeleteIncompleteChallenge();
        });
    }

    public void ActivateWaitingPanel(TempUser fbId)
    {
        this.fbId = fbId.fbID;
        panelBackground.enabled = true;

        holder.SetActive(true);
        timerGo.SetActive(true);
        staticTextGo.SetActive(true);
        cancelButton.gameObject.SetActive(true);
        timerText.gameObject.SetActive(true);
        FacebookManager.Controller().GetOtherUserProfilePicture(fbId.fbID);
        playerName.text = fbId.name;
        StartCoroutine(WaitForFB());

        // Restarts the countdown from zero on each activation.
        waitingTime = 0;
        startTimer = true;
    }

    private void Update()
    {
        if (startTimer && waitingTime <= TOTAL_WAIT_TIME)
        {
            // Each frame adds deltaTime/4.25 times the elapsed seconds over 100, so the bar speeds
            // up over time. Summed over 30 seconds this is about 30²/850 ≈ 1.06, so it is close to
            // full at timeout.
            fillImage.fillAmount += ((Time.deltaTime / 4.25f) * waitingTime) / 100f;
            waitingTime += (Time.deltaTime);
            // Shows 30 minus the whole seconds elapsed.
            timerText.text = "Time Remaining : " + ((TOTAL_WAIT_TIME - (int)waitingTime).ToString());
            Debug.Log((int)waitingTime);
            // This branch runs once, because on the next frame waitingTime is over 30 and the
            // guard above fails.
            if (waitingTime > TOTAL_WAIT_TIME)
            {
                Debug.Log((int)waitingTime);
                Debug.LogError("Time Finished");
                notifyText.text = "Challenge Declined !!";
                GamesparksManager.SparkManager().DeleteIncompleteChallenge();
                StartCoroutine(WaitAndDeactive());

            }
        }
    }

    IEnumerator WaitAndDeactive()
    {
        yield return Waitings.WAIT_TWO;
        DeactiveWaitingPanel();
    }

    public void DeactiveWaitingPanel()
    {
        panelBackground.enabled = false;
        holder.SetActive(false);
        timerGo.SetActive(false);
        staticTextGo.SetActive(false);
        cancelButton.gameObject.SetActive(false);
        timerText.gameObject.SetActive(false);
    }

    IEnumerator WaitForFB()
    {
        holder.SetActive(true);
        yield return Waitings.WAIT_TWO;
        // The picture is read only after Waitings.WAIT_TWO, following the request made in
        // ActivateWaitingPanel.
        opponentProPic.sprite = FacebookManager.Controller().GetOtherPlayerFBProfilePicture();
    }
}
