/*
 * One row of the private-chat friend list. SetChatFriendList fills in the name and the online
 * icon, requests the friend's profile picture, and sets the image once WAIT_TWO has passed. A
 * click passes the friend's id, FB value, picture and name to PrivateChattingController and
 * selects this row by indexNumber. The row also keeps the controller's onlineFriendList in step
 * with the friend's lobby state and shows or clears an unseen-message marker.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChatFriendListItem : MonoBehaviour
{
    public Button friendButton;
    public Image background;
    public Sprite normalSprite;
    public Sprite selectedSprite;
    public Image profileImage;
    public TextMeshProUGUI playerName;
    public GameObject onlineIcon;
    public GameObject unseenMessageIcon;
    public int indexNumber;

    private GamePlayerData friendData;
    private PrivateChattingController controller;
    private ProfilePicture proPicObject;

    void Start()
    {
        // The listener reads friendData and controller, so SetChatFriendList must run before the
        // first click.
        friendButton.onClick.AddListener(() =>
        {
            controller.CallBackFromChatBox(friendData._id, friendData.FB);
            controller.CallBackProPic(profileImage.sprite, friendData.playerName);
            controller.FriendListBoxManager(indexNumber);
            controller.Dict(indexNumber);
        });
    }

    public void SetChatFriendList(GamePlayerData friendData, PrivateChattingController controller)
    {
        this.friendData = friendData;
        this.controller = controller;
        playerName.text = friendData.playerName;
        UpdatePlayerLobbyStatus(friendData, controller);
        proPicObject = new ProfilePicture();
        proPicObject.GetOtherUserProfilePicture(friendData.FB);
        // The picture is read only once, after the wait; nothing here tries again later.
        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        yield return Waitings.WAIT_TWO;
        profileImage.sprite = proPicObject.GetProfilePicture();
    }

    public void UpdatePlayerLobbyStatus(GamePlayerData friendData, PrivateChattingController controller)
    {
        // Any lobby state other than OFFLINE counts as online.
        bool isOnline = friendData.playerLobbyState != PlayerLobbyState.OFFLINE;
        onlineIcon.SetActive(isOnline);
        // Removing the id first and adding it back only when online stops repeated updates from
        // this method listing the same friend twice.
        controller.onlineFriendList.Remove(friendData._id);
        if (isOnline)
        {
            controller.onlineFriendList.Add(friendData._id);
        }
    }

    public void UnSeenMessageNotification(string senderId)
    {
        // Only a message from this row's own friend lights the marker.
        if (friendData._id == senderId)
        {
            unseenMessageIcon.SetActive(true);
        }
    }

    public void FriendListActive()
    {
        // Selecting the row also clears its unseen-message marker.
        background.sprite = selectedSprite;
        unseenMessageIcon.SetActive(false);
    }

    public void FriendListInactive()
    {
        background.sprite = normalSprite;
    }
}
