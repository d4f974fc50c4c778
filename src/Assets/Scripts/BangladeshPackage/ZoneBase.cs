/*
 * Base for a zone button that passes its zoneName to the IButtonClickUser stored by Initiate.
 * ActivatePaperPanel shows the paper panel and plays its entry animation, and ZoneReset hides it
 * again. Initiate must run before any click, since the handler calls the stored receiver.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ZoneBase : MonoBehaviour
{
    public Button zoneButton;
    public GameObject paperPanel;
    public Animator paperPanelAnim;

    protected string zoneName;
    private IButtonClickUser buttonClickUser;

    private int ANIM_ENTRY = Animator.StringToHash("entry");

    private void Awake()
    {
        zoneButton.onClick.AddListener(() =>
        {
            OnClick(buttonClickUser);
        });
    }

    public virtual void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(zoneName);
    }

    public void Initiate(IButtonClickUser buttonClickUser)
    {
        this.buttonClickUser = buttonClickUser;
    }

    public void ActivatePaperPanel()
    {
        paperPanel.SetActive(true);
        paperPanelAnim.SetTrigger(ANIM_ENTRY);
    }

    public void ZoneReset()
    {
        paperPanel.SetActive(false);
    }
}
