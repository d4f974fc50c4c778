/*
 * Pages through the friends who have played, four at a time, in fixed item slots. Each button that
 * changes the page moves nextCount and restarts SetPlayerPlayedData. That coroutine waits briefly,
 * hides every item and refills the four slots starting at index nextCount*4. The controller also
 * subscribes to the HUD and hardware back stacks. Going back pops them, shows or hides the friend
 * list pop-up depending on the scene, and hides this panel one wait later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class FacebookChallengeController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber
{
    public Button playingFriendsButton;
    public Button inviteFriends;
    public Button closeButton;
    public Image loadingImage;
    public List<FBPlayerItem> fbPlayerList;
    public GameObject leadItemHolder;
    public GameObject fbChallengePanel;
    /// <summary>
    /// Zero-based page number; the first friend on a page is nextCount*4.
    /// </summary>
    private int nextCount;
    public Button nextButton;
    public Button prevButton;
    public Button refreshButton;
    int friendCount;

    public TextMeshProUGUI notifyText;

    IAudioController audioController;

    // Use this for initialization
    void Start()
    {
        audioController = AudioController.GetAudioController();

        nextCount = 0;
        playingFriendsButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            StartCoroutine(SetPlayerPlayedData());
           
        });

        inviteFriends.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            FacebookManager.Controller().InviteFrineds(null);
        });

        closeButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            UniversalPopUp.Controller().ActivateFriendList();
            gameObject.SetActive(false);
        });

        nextButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            // There is no bound check here; SetPlayerPlayedData disables next when a slot on the
            // new page falls past the end of the list.
            nextCount++;
            prevButton.gameObject.SetActive(true);
            prevButton.interactable = true;
            StartCoroutine(SetPlayerPlayedData());
          
        });

        prevButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            nextCount--;
            // Back on page 0, previous is disabled; any backward step re-enables next.
            if (nextCount == 0)
            {
                prevButton.interactable = false;
                nextButton.interactable = true;
            }
            else
            {
                nextButton.interactable = true;
            }
            StartCoroutine(SetPlayerPlayedData());
        });

        refreshButton.onClick.AddListener(()=> {
            StartCoroutine(SetPlayerPlayedData());
        });
    }

    public void ActivateFBFriend()
    {
        StartCoroutine(SetPlayerPlayedData());
    }

    IEnumerator SetPlayerPlayedData()
    {
        notifyText.gameObject.SetActive(false);

        // Waits Waitings.WAIT_POINT_ONE before clearing and refilling the slots.
        yield return Waitings.WAIT_POINT_ONE;

        ResetAllItem();
        UpdateUI();

        // With no played friends, the notice is shown and every item stays hidden.
        if (GameController.Controller().DataManager.FbGameData.GetPlayedFriendsData().Count == 0)
        {
            notifyText.gameObject.SetActive(true);
            yield break;
        }
        else
        {
            leadItemHolder.SetActive(true);
        }
        
        int total = 0;

        for (int i = 0; i < 4; i++)
        {
            // Slot i shows friend nextCount*4+i. With 10 friends, page 2 fills slots 0 and 1 with
            // friends 8 and 9, hides slots 2 and 3, and disables next.
            total = nextCount * 4 + i;
            if (total >= GameController.Controller().DataManager.FbGameData.GetPlayedFriendsData().Count)
            {
                fbPlayerList[i].gameObject.SetActive(false);
                nextButton.interactable = false;
                continue;
            }
            else
            {
                if (!fbPlayerList[i].gameObject.activeInHierarchy)
                {
                    fbPlayerList[i].gameObject.SetActive(true);
                }
                    
            }

            fbPlayerList[i].SetInfo(GameController.Controller().DataManager.FbGameData.GetPlayedFriendsData()[total]);
        }
    }
    private void UpdateUI()
    {
        // Shows next when there are more than four friends; nothing in this class hides it again.
        if(GameController.Controller().DataManager.FbGameData.GetPlayedFriendsData().Count > 4)
        {
            nextButton.gameObject.SetActive(true);
        }
    }
    void UpdateChangingButton(int countNumber)
    {
        if (countNumber == 0)
        {
            prevButton.interactable = false;
        }
    }
    public void ResetAllItem()
    {
        // Hides every child of leadItemHolder, not just the four slots, and empties the loading
        // image.
        for (int i = 0; i < leadItemHolder.transform.childCount; i++)
        {
            leadItemHolder.transform.GetChild(i).gameObject.SetActive(false);
        }

        loadingImage.fillAmount = 0;
    }
    public void AddHudBackSubscriber()
    {
        HUD.Controller().PushBackSubscriber(this);
        BackButtonController.backController.AddSubscriber(this);
    }
    public void HudBackPressed()
    {
        audioController.PlayCommonSound(CommonSounds.ButtonTap);

        // In the social scene the friend list pop-up is closed; in any other scene it is reopened.
        if (SceneManager.GetActiveScene().name == Scenes.SOCIAL_SCENE)
        {
            UniversalPopUp.Controller().DeactivateFriendList();
        }
        else
        {
            UniversalPopUp.Controller().ActivateFriendList();
        }
        HUD.Controller().PopBackSubscriber();
        // The panel is hidden after Waitings.WAIT_ONE, not at once.
        StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        yield return Waitings.WAIT_ONE;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Pops the hardware back stack, then runs the HUD back path, so both stacks pushed in
    /// AddHudBackSubscriber are popped.
    /// </summary>
    public void BackPressed()
    {
        BackButtonController.backController.PopBackButtonSubscriber();
        HudBackPressed();
    }
}
