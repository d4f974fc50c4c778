/*
 * Runs the private chat panel. Opening it builds, once, one friend list item and one cloned
 * message panel per played friend under the same index, and starts a status refresh every 20
 * seconds. Choosing a friend records the index (FriendListBoxManager) and shows that friend's
 * panel (Dict). The send button then adds an own bubble to that panel and sends the text through
 * GamesparksManager. Incoming messages go through UpdateChatBox: they are drawn in the current
 * panel when the sender is the active partner, and otherwise flagged as unseen on the friend list
 * items. Bubble sizes are worked out from the message length.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class PrivateChattingController : MonoBehaviour, IHUDBackUser
{
    /// <summary>
    /// Set by CallBackFromChatBox and stamped as the user id on the partner's bubbles.
    /// </summary>
    string opponentFbId;

    private int currentFriendListItemIndexNumber; // active user index in friends list

    private GameObject messageHolderGameObject;  // which message holder is now active

    public Image activeChatFriendImage;
    public TextMeshProUGUI activeChatFriendName;
    public GameObject alertPopUp;
    public GameObject holder;
    public RectTransform scrollHolderPanel;
    public RectTransform chatBoxTransform;
    public RectTransform friendListTransform;
    public GameObject opponentMessageBox;
    public GameObject ownMessageBox;
    public GameObject friendListItem;
    public Button sendButtom;
    public TMP_InputField inputText;

    public bool isChatActive;
    public string activeChatFBUserId;  // the one player select to talk
    public bool isChatPersonActive;
    public List<string> onlineFriendList;
    public List<ChatFriendListItem> chatFriendList;
    /// <summary>
    /// Sets the chat flag and receiver id directly; at run time CallBackFromChatBox sets the same
    /// fields.
    /// </summary>
    public PrivateChattingController(string fbId, bool check)
    {
        isChatActive = check;
        activeChatFBUserId = fbId;
    }

    /// <summary>
    /// Keys run 0..n-1 in the order of the played friends data, which is also the order of
    /// chatFriendList; Dict and the panel lookups rely on this.
    /// </summary>
    Dictionary<int, GameObject> messagePanelDictionary; // for different user based message box

    public void ActivateChattingPanel()
    {
        holder.SetActive(true);
        AnalyticsManager.Controller().PrivateChatting();

        GenerateFriendList();
        // Calls UpdatePlayerOnlineStatus by name after one second and then every 20 seconds.
        InvokeRepeating("UpdatePlayerOnlineStatus", 1.0f, 20.0f);
        HUD.Controller().PushBackSubscriber(this);
    }

    public void DeactiveChattingPanel()
    {
        holder.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // The dictionary is created here, so ActivateChattingPanel and the message methods need
        // Start to have run first, or they hit a null reference.
        messagePanelDictionary = new Dictionary<int, GameObject>();

        sendButtom.onClick.AddListener(() =>
        {
            Debug.Log("Chat Active status: " + isChatActive);
            Debug.Log("User GameSpark ID: " + activeChatFBUserId);
            if (isChatActive)
            {
                // Texts of 45 characters or fewer are drawn and sent; longer ones stay in the
                // field and the alert pop-up flashes instead. While isChatActive is false, a press
                // does nothing.
                if (inputText.text.Length < 46)
                {
                    // GenerateOwnBox reads inputText.text, so it has to run before the field is
                    // cleared below.
                    GenerateOwnBox();
                    GamesparksManager.SparkManager().SendPrivateMessage(inputText.text, activeChatFBUserId);
                    inputText.text = string.Empty;
                }
                else
                {
                    StartCoroutine(AnimControll());
                }
            }
        });
    }
    /// <summary>
    /// Marks a partner as chosen. The first id is the send target and the id compared with the
    /// sender in GenerateOpponentBox; the second is written on the partner's bubbles.
    /// </summary>
    public void CallBackFromChatBox(string activeChatUserId, string fbId)
    {
        isChatActive = true;
        activeChatFBUserId = activeChatUserId;
        opponentFbId = fbId;
    }
    public void CallBackProPic(Sprite img, string name)
    {
        activeChatFriendImage.sprite = img;
        activeChatFriendName.text = name;
    }

    //  ======================Creators ==========================
    void GenerateOwnBox()
    {
        string player_input = inputText.text;

        PrivateChatMessage player_message = new PrivateChatMessage();

        player_message.message = player_input;
        player_message.isPlayer = true;

        Debug.Log("Message Length" + player_input.Length);

        float standard_font_width = 20;
        float standard_box_width = 50;

        int newLineDetect = 3;
        // Three is added to the character count before sizing; div is used for logging and nothing
        // else.
        int inputWordCount = newLineDetect + player_message.message.Length;

        float div = ((inputWordCount * 1f) / 42f);
        Debug.Log(Mathf.Ceil(div));

        // Bubbles go into the panel of the friend last chosen in FriendListBoxManager (index 0
        // until then); the lookup throws if the friend list has not been built.
        messageHolderGameObject = messagePanelDictionary[currentFriendListItemIndexNumber];
        GameObject new_message = Instantiate(ownMessageBox, (messageHolderGameObject.transform.position), Quaternion.Euler(0, 0, 0)) as GameObject;
        new_message.transform.SetParent(messageHolderGameObject.transform);
        // SetParent keeps the world scale, so the local scale is reset to 1 to match the panel.
        new_message.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        new_message.GetComponent<PrivateChatMessageInfo>().SetMessage(player_message);

        // Width is 20 per counted character plus 50: 10 characters give 13*20+50 = 310, which
        // fits; 24 characters give 590, the first length past the 580 cap. Above the cap, the top
        // offset is 38 per started 580-wide line minus 75. The longest sendable text (45
        // characters, width 1010, two lines) therefore gets 76-75 = 1.
        float boxWidth = inputWordCount * 1f * standard_font_width + standard_box_width;
        float boxHeight = 38f;
        float newDiv = Mathf.Ceil(boxWidth / 580);
        Debug.Log(newDiv + " DIV");
        float temp = boxHeight * newDiv;

        Debug.Log(temp + " Box hegigho");

        if (boxWidth < 580)
        {
            new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(boxWidth, new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax.y);
        }
        else
        {
            new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(580, new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax.y);
            new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax.x, temp - 75);
        }

        // Puts the bubble background 20 units left of the second child on x, and at 0 on y.
        new_message.transform.GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(new_message.transform.GetChild(1).GetComponent<RectTransform>().localPosition.x - 20, 0, 0);
    }

    /// <summary>
    /// Hides every panel by looping over keys 0..Count-1, which works because GenerateFriendList
    /// adds keys with no gaps; then it shows and remembers panel i. A missing i throws.
    /// </summary>
    public void Dict(int i)
    {
        for (int j = 0; j < messagePanelDictionary.Count; j++)
        {
            messagePanelDictionary[j].SetActive(false);
        }

        messageHolderGameObject = messagePanelDictionary[i];
        messageHolderGameObject.SetActive(true);
    }
    public void UpdateChatBox()
    {
        Debug.Log("Message Not Null 1");
        GenerateOpponentBox();
        // grow the chat box when it holds more than ten messages
        RectTransform activeChatBox = messageHolderGameObject != null ? messageHolderGameObject.GetComponent<RectTransform>() : chatBoxTransform;
        // Each call past ten children sets offsetMax.x to 0 and raises offsetMax.y by 117, so (12,
        // 40) becomes (0, 157). With no panel chosen yet, the template chatBoxTransform is resized
        // instead.
        if (activeChatBox.childCount > 10)
        {
            activeChatBox.offsetMax = activeChatBox.offsetMax - new Vector2(activeChatBox.offsetMax.x, -(117f));
        }
    }


    void GenerateOpponentBox()
    {
        // A message from the active partner is drawn at once. For any other sender, every friend
        // list item is handed the sender id once for each match in onlineFriendList, and nothing
        // is drawn; a sender not in that list gets neither.
        if (activeChatFBUserId.Equals(GamesparksManager.SparkManager().PrivateMessageSenderId))
        {
            ShowOpponentMessage(activeChatFBUserId);

        }
        else
        {
            for (int i = 0; i < onlineFriendList.Count; i++)
            {
                if (onlineFriendList[i].Equals(GamesparksManager.SparkManager().PrivateMessageSenderId))
                {
                    for (int j = 0; j < chatFriendList.Count; j++)
                    {
                        chatFriendList[j].UnSeenMessageNotification(GamesparksManager.SparkManager().PrivateMessageSenderId);
                    }
                }
            }
        }
    }

    // ===========================General creation part========================================

    void GenerateFriendList()
    {
        // The list is built once per component; later openings reuse the existing items and
        // panels.
        if (messagePanelDictionary.Count > 0)
        {
            return;
        }

        for (int i = 0; i < GameController.Controller().DataManager.FbGameData.GetPlayedFriendsData().Count; i++)
        {
            GameObject obj = Instantiate(friendListItem, friendListTransform.transform);
            obj.GetComponent<ChatFriendListItem>().SetChatFriendList(GameController.Controller().DataManager.FbGameData.GetPlayedFriendsData()[i], this);
            obj.GetComponent<ChatFriendListItem>().indexNumber = i;
            chatFriendList.Add(obj.GetComponent<ChatFriendListItem>());
            // Each friend gets its own clone of the chat box template under the scroll panel,
            // stored under the same index as its list item.
            GameObject chatBoxObject = Instantiate(chatBoxTransform.gameObject, scrollHolderPanel.transform);
            messagePanelDictionary.Add(i, chatBoxObject);
        }
    }

    void UpdatePlayerOnlineStatus()
    {
        Debug.Log("Player Lobby Status");
        for (int i = 0; i < chatFriendList.Count; i++)
        {
            // Pairs item i with played friend i, relying on both keeping the order they were built
            // in.
            chatFriendList[i].UpdatePlayerLobbyStatus(GameController.Controller().DataManager.FbGameData.GetPlayedFriendsData()[i], this);
        }
    }

    public void FriendListBoxManager(int indexNumber)
    {
        // Records the index used for new bubbles and highlights the item; the loop assumes one
        // item per played friend. Showing the matching panel is left to Dict.
        currentFriendListItemIndexNumber = indexNumber;
        Debug.Log("Chat Friend List Box" + chatFriendList.Count);
        for (int i = 0; i < GameController.Controller().DataManager.FbGameData.GetPlayedFriendsData().Count; i++)
        {
            chatFriendList[i].FriendListInactive();
        }

        chatFriendList[indexNumber].FriendListActive();
    }

    public void ShowOpponentMessage(string m_id)
    {
        PrivateChatMessage player_message = new PrivateChatMessage();
        Debug.Log(" User ID from PCC: " + GamesparksManager.SparkManager().PrivateMessageSenderId);

        // The text is the last stored message for m_id. Sizing matches GenerateOwnBox, but there
        // is no length limit, so 100 characters give width 2110, four lines and a top offset of
        // 152-75 = 77. The background is not repositioned.
        player_message.message = GameController.Controller().DataManager.PrivateChat.GetLastMessage(m_id);
        Debug.Log(" Active user fb id: " + activeChatFBUserId);
        player_message.userID = opponentFbId;
        player_message.isPlayer = false;

        float standard_font_width = 20;
        float standard_box_width = 50;

        int newLineDetect = 3;
        int inputWordCount = newLineDetect + player_message.message.Length;

        float div = ((inputWordCount * 1f) / 42f);
        Debug.Log(Mathf.Ceil(div));

        messageHolderGameObject = messagePanelDictionary[currentFriendListItemIndexNumber];
        GameObject new_message = Instantiate(opponentMessageBox, (messageHolderGameObject.transform.position), Quaternion.Euler(0, 0, 0)) as GameObject;
        new_message.transform.SetParent(messageHolderGameObject.transform);
        new_message.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        new_message.GetComponent<PrivateChatMessageInfo>().SetMessage(player_message);

        float boxWidth = inputWordCount * 1f * standard_font_width + standard_box_width;
        float boxHeight = 38f;
        float newDiv = Mathf.Ceil(boxWidth / 580);
        Debug.Log(newDiv + " DIV");
        float temp = boxHeight * newDiv;

        Debug.Log(temp + " Box hegigho");

        if (boxWidth < 580)
        {
            new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(boxWidth, new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax.y);

        }
        else
        {
            new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(580, new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax.y);
            new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(new_message.transform.GetChild(0).GetComponent<RectTransform>().offsetMax.x, temp - 75);

        }
    }

    IEnumerator AnimControll()
    {
        // Shows the alert pop-up for Waitings.WAIT_ONE, then hides it.
        alertPopUp.SetActive(true);

        yield return Waitings.WAIT_ONE;

        alertPopUp.SetActive(false);
    }

    public void HudBackPressed()
    {
        // Leaves the HUD back stack and hides the panel; the friend list and panels stay built for
        // the next opening.
        HUD.Controller().PopBackSubscriber();

        holder.SetActive(false);
    }
}
