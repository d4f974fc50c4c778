/*
 * Shows one private chat message's text in its TextMeshPro label.
 */
using TMPro;
using UnityEngine;

public class PrivateChatMessageInfo : MonoBehaviour
{
    public TextMeshProUGUI messageText;

    public void SetMessage(PrivateChatMessage privateChatMessage)
    {
        messageText.text = privateChatMessage.message;
    }
}
