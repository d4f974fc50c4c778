/*
 * Quick-chat panel for sending emoji messages to the opponent and showing the ones that arrive.
 * Each button sends its own index through GamesparksManager to the current opponent id and logs an
 * analytics event. ShowMessage shows an incoming index as a sprite in a bubble, then hides the
 * bubble after the WAIT_TWO delay. The static field gives other code a way to reach the instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChaterAppController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several instances wake, the last one to wake is the one kept here.
    /// </summary>
    public static ChaterAppController chaterAppController;

    public GameObject chatPanel;
    public Button[] messageButtons;
    public GameObject messageBubble;
    public Image messageImage;
    public Sprite[] messageSprites;

    void Awake()
    {
        chaterAppController = this;
    }

    void Start()
    {
        for (int i = 0; i < messageButtons.Length; i++)
        {
            // Copies i so that each lambda captures its own index; capturing i directly would give
            // every listener the loop's final value, messageButtons.Length.
            int chatID = i;
            messageButtons[i].onClick.AddListener(() =>
            {
                AnalyticsManager.Controller().EmojiUse();
                GamesparksManager.SparkManager().SendChatMessage(chatID, GamesparksManager.SparkManager().GetOpponentId());
            });
        }
    }

    public void ShowMessage(int chatID)
    {
        StartCoroutine(ShowMessageRoutine(chatID));
    }

    IEnumerator ShowMessageRoutine(int chatID)
    {
        // chatID must be a valid index into messageSprites, or this throws; indices come from the
        // sender's button order.
        messageImage.sprite = messageSprites[chatID];
        messageBubble.SetActive(true);
        // Overlapping calls each hide the bubble when their own wait ends, so an earlier call can
        // hide a later message early.
        yield return Waitings.WAIT_TWO;
        messageBubble.SetActive(false);
    }

    public void ActivatePanel()
    {
        chatPanel.SetActive(true);
    }

    public void DeactivatePanel()
    {
        chatPanel.SetActive(false);
    }
}
