/*
 * Represents one tappable area on a division map: a tap plays a sound, asks the IDivisionManager
 * to animate the area, and rebinds the enter and leaderboard buttons to this area's code. An
 * optional lock button opens the unlock popup, whose buy button calls back AreaBuyProcess.
 */
using UnityEngine;
using UnityEngine.UI;

public class DivisionAreaItem : MonoBehaviour
{

    public Button areaButton;
    public Button lockButton;
    public Button enterAreaButton;
    public Button leadButton;

    public GameObject lockedPopUp;
    public UnlockPopUpWindow popupWindow;
    public bool isSelectedArea = false;

    public Sprite areaNormal;
    public Sprite areaSelected;

    private IDivisionManager divisionManager;
    public string areaCode;
    private IAudioController audioController;
    public Animator animS;

    public LeaderboardButtonController leaderBoardController;
    /// <summary>
    /// divisionManager must be set through SetController before the first tap;
    /// DhakaDivisionController.Start does this.
    /// </summary>
    private void Start()
    {
	audioController = AudioController.GetAudioController();

        areaButton.onClick.AddListener(() => {

	    audioController.PlayCommonSound(CommonSounds.ButtonTap);

	    // Removing all listeners before adding new ones keeps repeated taps from stacking
	    // handlers, so the enter and leaderboard buttons act only for the area tapped last.
	    enterAreaButton.onClick.RemoveAllListeners();
	    leadButton.onClick.RemoveAllListeners();

	    divisionManager.SetAreaText(areaCode);
	    AnimTriggered();

	    enterAreaButton.onClick.AddListener(() => {

		audioController.PlayCommonSound(CommonSounds.ButtonTap);
		AreaPressed();
	    });

	    leadButton.onClick.AddListener(() => {

		leaderBoardController.StartAreaLeaderboard(areaCode);
	    });
	});

        // Items without a lock button get no locked-area popup.
        if (lockButton != null)
        {
            lockButton.onClick.AddListener(() => {
                lockedPopUp.SetActive(true);
                popupWindow.SetInfo(this);
            });
        }

    }

    public void SetController(IDivisionManager controller)
    {
        divisionManager = controller;
    }

    private void AreaPressed()
    {
        divisionManager.SetArea(areaCode);
    }

    private void AnimTriggered()
    {
        divisionManager.SetAnim(areaCode);
    }

    #region Interact From Outside


    /// <summary>
    /// Hides the lock button; here lockButton must be assigned, while Start allows it to be null.
    /// </summary>
    internal void AreaBuyProcess()
    {
        lockButton.gameObject.SetActive(false);
    }
    #endregion

    #region Selected/Normal
    public void SetNormalSprite()
    {
        areaButton.GetComponent<Image>().sprite = areaNormal;
    }

    public void SelectedSprite()
    {
        areaButton.GetComponent<Image>().sprite = areaSelected;
    }

    public void ResetBool()
    {
        isSelectedArea = false;
    }
    #endregion

}
