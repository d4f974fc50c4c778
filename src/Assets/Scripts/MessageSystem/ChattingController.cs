/*
 * Global chat panel. The send button posts non-empty input through GamesparksManager and clears
 * the field. UpdateChatBox adds the newest stored message to the chat box as a cloned text line.
 * While it is open, the panel sits on the HUD back stack.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChattingController : MonoBehaviour, IHUDBackUser
{
    public GameObject holder;
    public RectTransform chatBoxTransform;
    public TextMeshProUGUI messageText;
    public TMP_InputField inputText;
    public Button sendButton;

    private void Start()
    {
        sendButton.onClick.AddListener(() =>
        {
            // Only an exactly empty string is skipped; input of just spaces is still sent.
            if (inputText.text != string.Empty)
            {
                GamesparksManager.SparkManager().SendGlobalChattingMessage(inputText.text);
                inputText.text = string.Empty;
            }
        });
    }

    public void ActivateChattingPanel()
    {
        holder.SetActive(true);
        AnalyticsManager.Controller().GlobalChatting();
        HUD.Controller().PushBackSubscriber(this);
    }

    public void UpdateChatBox()
    {
        GlobalChat globalChat = GameController.Controller().DataManager.GlobalChatMessage.GetLastMessage();
        // Each call clones the template under chatBoxTransform, so lines pile up and none are
        // removed here.
        TextMeshProUGUI newMessage = Instantiate(messageText, chatBoxTransform);
        // Shown as "name: message".
        newMessage.text = globalChat.playerData.playerName + ": " + globalChat.message;
    }

    public void HudBackPressed()
    {
        // Pops the top of the HUD back stack, which assumes this panel was the last one pushed.
        HUD.Controller().PopBackSubscriber();
        holder.SetActive(false);
    }
}
