/*
 * Hub panel for the friend menu, whose three buttons open global chat, private chat or the
 * Facebook challenge. Opening the panel pushes it onto both the HUD back stack and the
 * BackButtonController stack. Either back route runs HudBackPressed, which pops both stacks, hides
 * the panel and resets the HUD state and back button.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendListController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber
{
    public GameObject holder;

    public Button globalChatButton;
    public Button privateChatButton;
    public Button fbChallengeButton;

    public ChattingController chattingController;
    public PrivateChattingController privateChattingController;
    public FacebookChallengeController facebookChallengeController;

    private void Start()
    {
        globalChatButton.onClick.AddListener(() =>
        {
            // The chat panel opens on top of this one and pushes its own HUD back entry.
            chattingController.ActivateChattingPanel();
        });

        privateChatButton.onClick.AddListener(() =>
        {
            privateChattingController.ActivateChattingPanel();
        });

        fbChallengeButton.onClick.AddListener(() =>
        {
            // Hides only the panel; this controller's entries on both back stacks stay pushed.
            DeactivateFriendList();
            facebookChallengeController.gameObject.SetActive(true);
            facebookChallengeController.AddHudBackSubscriber();
            facebookChallengeController.ActivateFBFriend();
        });
    }

    public void ActivateFriendList()
    {
        holder.SetActive(true);
        HUD.Controller().PushBackSubscriber(this);
        BackButtonController.backController.AddSubscriber(this);
    }

    public void DeactivateFriendList()
    {
        holder.SetActive(false);
    }

    public void HudBackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        // Pops in step with the push made in ActivateFriendList.
        BackButtonController.backController.PopBackButtonSubscriber();
        DeactivateFriendList();
        HUD.Controller().ResetHudState();
        HUD.Controller().DeActivateBackButton();
    }

    public void BackPressed()
    {
        // The device back button follows the same path as the HUD back button.
        HudBackPressed();
    }
}
