// The scene table's social parts: the popup canvas's friend challenge, the friend list's global and private chat
// and Facebook friend panels, and the in-match emoji panel.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>
        /// Reads popUp's fbChallengePanel, friendListController and that controller's holder, so
        /// these must be set before this runs. It adds the challenge buttons, the three friend-list
        /// tabs and the chat, private chat and Facebook panels under the friend list.
        /// </summary>
        static void SocialPopUps(UniversalPopUp popUp)
        {
            popUp.acceptChallengeButton = Child("acceptChallengeButton", popUp.fbChallengePanel, typeof(Button)).GetComponent<Button>();
            popUp.declineChallengeButton = Child("declineChallengeButton", popUp.fbChallengePanel, typeof(Button)).GetComponent<Button>();
            FriendListController friends = popUp.friendListController;
            friends.globalChatButton = Child("globalChatButton", friends.holder, typeof(Button)).GetComponent<Button>();
            friends.privateChatButton = Child("privateChatButton", friends.holder, typeof(Button)).GetComponent<Button>();
            friends.fbChallengeButton = Child("fbChallengeButton", friends.holder, typeof(Button)).GetComponent<Button>();

            // The global chat keeps its holder, chat box, input field and send button all under
            // one hidden holder panel.
            ChattingController chat = Child("chattingController", friends.gameObject, typeof(ChattingController)).GetComponent<ChattingController>();
            chat.holder = Panel("holder", chat.gameObject);
            chat.chatBoxTransform = (RectTransform)Child("chatBoxTransform", chat.holder).transform;
            // The message text is created through EngineLoop.Prefab rather than as a child of the
            // chat holder.
            chat.messageText = EngineLoop.Prefab("messageText").AddComponent<TextMeshProUGUI>();
            chat.inputText = Child("inputText", chat.holder, typeof(TMP_InputField)).GetComponent<TMP_InputField>();
            chat.sendButton = Child("sendButton", chat.holder, typeof(Button)).GetComponent<Button>();
            friends.chattingController = chat;

            // Private chat gets only its holder panel.
            PrivateChattingController privateChat = Child("privateChattingController", friends.gameObject, typeof(PrivateChattingController)).GetComponent<PrivateChattingController>();
            privateChat.holder = Panel("holder", privateChat.gameObject);
            friends.privateChattingController = privateChat;

            // The Facebook panel is a hidden panel under the friend list. Its notify text starts
            // hidden, and the leaderboard items go under leadItemHolder.
            FacebookChallengeController facebook = Panel("facebookChallengeController", friends.gameObject).AddComponent<FacebookChallengeController>();
            facebook.notifyText = Hidden<TextMeshProUGUI>("notifyText", facebook.gameObject);
            facebook.leadItemHolder = Panel("leadItemHolder", facebook.gameObject);
            friends.facebookChallengeController = facebook;
        }

        // The in-match emoji panel: a button per emoji, and the opponent's emoji bubble.
        static void MatchChat()
        {
            // The button array and the sprite array both hold 15 entries, indices 0 to 14.
            ChaterAppController chat = new GameObject("ChaterAppController", typeof(ChaterAppController)).GetComponent<ChaterAppController>();
            chat.chatPanel = Panel("chatPanel", chat.gameObject);
            chat.messageButtons = new Button[15];
            for (int i = 0; i < 15; i++) chat.messageButtons[i] = Child("messageButton" + i, chat.chatPanel, typeof(Button)).GetComponent<Button>();
            // The bubble is a separate hidden panel directly under the controller, not inside
            // chatPanel.
            chat.messageBubble = Panel("messageBubble", chat.gameObject);
            chat.messageSprites = Sprites(15);
        }
    }
}
