/*
 * Opens the two Velrolor membership panels for other scripts: each panel is activated, then
 * registered with the back stacks. The registration panel refreshes its tier display before it
 * registers.
 */
using UnityEngine;

public class VelrolorSubscriberPanel : MonoBehaviour
{
    public VelrolorRegistrationPanel registrationPanel;
    public AccessRestrictedPopUp accessRerstrictedPanel;

    // Start is called before the first frame update
    void Start()
    {
        
    }


    public void AccessRerstricted()
    {
        accessRerstrictedPanel.gameObject.SetActive(true);
        accessRerstrictedPanel.AddBackbuttonSubscriber();
    }

    public void UpgradeMembership()
    {
        registrationPanel.gameObject.SetActive(true);
        registrationPanel.UpdateData();
        registrationPanel.AddBackbuttonSubscriber();
    }

    public void DeactivateVelrolorPanel()
    {
        // Closes the registration panel through HudBackPressed, which pops both back stacks, so
        // the panel should have been opened with UpgradeMembership.
        registrationPanel.HudBackPressed();
    }

}
