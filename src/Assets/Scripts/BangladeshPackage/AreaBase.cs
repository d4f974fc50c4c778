/*
 * Base for a clickable area button that checks the stage lock state again on every click. A locked
 * area opens the buy-stage panel for its name, and an unlocked one passes the name to the
 * IButtonClickUser given in Initiate. areaName is never set here, so subclasses must set it before
 * either lookup.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AreaBase : MonoBehaviour
{
    public Button areaButton;
    public GameObject lockIcon;
    public BuyStagePanelController buyStagePanel;

    protected string areaName;
    private IButtonClickUser buttonClickUser;
    private bool isLocked;

    private void Awake()
    {
        areaButton.onClick.AddListener(() =>
        {
            // Checked again at click time, so a change in the lock since Initiate takes effect.
            LockStateCheck();
            if (isLocked)
            {
                buyStagePanel.buyPanel.SetActive(true);
                buyStagePanel.BuyStageFunction(areaName, this);
            }
            else
            {
                OnClick(buttonClickUser);
            }
        });
    }

    public virtual void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }

    public void Initiate(IButtonClickUser buttonClickUser)
    {
        this.buttonClickUser = buttonClickUser;
        LockStateCheck();
    }

    public void LockStateCheck()
    {
        isLocked = GameController.Controller().DataManager.GetMiscGameData.GetStageLockedState(areaName);
        lockIcon.SetActive(isLocked);
    }
}
