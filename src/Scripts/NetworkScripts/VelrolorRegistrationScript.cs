/*
 * Panel listing the membership tiers. Both register buttons go to the subscribe scene, and the
 * close button hides the panel. UpdateData marks the item for the current VIPState. The panel
 * pushes itself onto the HUD stack and BackButtonController together and pops both when it is
 * turned off.
 */
using UnityEngine;
using UnityEngine.UI;

public class VelrolorRegistrationPanel : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber
{
    public Button registrationElite, registrationPro, closeButton;

    public SubscriberItem eliteUser;
    public SubscriberItem proUser;
    public SubscriberItem normalUser;

    // Start is called before the first frame update
    void Start()
    {
        registrationElite.onClick.AddListener(() =>
        {
            GameController.Controller().GoToSubscribeScene();
        });

        registrationPro.onClick.AddListener(() =>
        {
            GameController.Controller().GoToSubscribeScene();
        });

        closeButton.onClick.AddListener(() =>
        {
            TurnOffThisPanel();
        });
    }

    public void AddBackbuttonSubscriber()
    {
        BackButtonController.backController.AddSubscriber(this);
        HUD.Controller().PushBackSubscriber(this);
    }

    /// <summary>
    /// Pops the top entry of each stack, so this panel should be the latest subscriber on both.
    /// </summary>
    void TurnOffThisPanel()
    {
        gameObject.SetActive(false);
        BackButtonController.backController.PopBackButtonSubscriber();
        HUD.Controller().PopBackSubscriber();
    }

    public void HudBackPressed()
    {
        TurnOffThisPanel();
    }

    public void BackPressed()
    {
        TurnOffThisPanel();
    }

    public void UpdateData()
    {
        // NORMAL only selects the normal item. PRO selects the pro item and marks it registered.
        // ELITE selects the elite item and shows its unsubscribe state. Any other state changes
        // nothing.
        if(GameController.Controller().vipState == VIPState.NORMAL)
        {
            normalUser.SelectedState();
        }

        else if (GameController.Controller().vipState == VIPState.PRO)
        {
            proUser.SelectedState();
            proUser.RegisteredState();
        }

        else if (GameController.Controller().vipState == VIPState.ELITE)
        {
            eliteUser.SelectedState();
            eliteUser.UnSubscribeState();
        }
    }

}
