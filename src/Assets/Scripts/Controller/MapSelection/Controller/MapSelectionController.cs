/*
 * Runs the country map screen and its move into and out of the Dhaka division map. Start wires the
 * buttons, polls connectivity and animates the paper panel in. Tapping the city opens a spotlight,
 * and the enter button hands HUD back handling to DhakaDivisionController and swaps panels through
 * PressingDhakaCity. DhakaCityDismissed reverses that swap, while this screen's own back,
 * registered by Push, returns to the world map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapSelectionController : MonoBehaviour, IHUDBackUser {

	public Animator animDhaka;
	public Animator animSpotLightDefault;

	public GameObject bangladeshPanel;
	public GameObject bangladeshMainPanel;
	public GameObject dhakaDivisionPanel;

	public Animator dhakaDivisionAnim;

	public Button dhakaCityButton;
	public Button spotLightImageCloseButton;
	public Button dhakaCityEnterButton;

	private GameController gameController;

	private Animator divisionPanelAnimator;
	private Animator mainpanelAnimator;

	public DhakaDivisionController dhakaDivisionController;


	/// <summary>
	/// Trigger name sent to animDhaka when the city button is pressed.
	/// </summary>
	public string animParaMeter = "dhaka";

	private IAudioController audioController;

	public WorldmapController worldMapController;

	[Header("Paper Panel")]
	public GameObject paperPanel;
	public Animator paperPanelAnim;


	/// <summary>
	/// Trigger IDs are hashed once, so SetTrigger does not hash the names on each call.
	/// </summary>
	private int ANIM_ENTRY= Animator.StringToHash("entry");
	private int ANIM_SHOW= Animator.StringToHash("show");
	private int ANIM_EXIT= Animator.StringToHash("exit");

	private void Awake()
	{
		gameController= GameController.Controller();
	}

	void Start()
	{
		audioController = AudioController.GetAudioController();
		InitButtons();
		InvokeRepeating("CheckContinousInternet", 3, 3);

		StartCoroutine(ShowPaper());
	}

	/// <summary>
	/// Activates the panel, fires the entry trigger after 0.5 s and the show trigger after another
	/// 0.5 s.
	/// </summary>
	System.Collections.IEnumerator ShowPaper(){

		paperPanel.SetActive(true);

		yield return Waitings.WAIT_POINT_FIVE;

		paperPanelAnim.SetTrigger(ANIM_ENTRY);

		yield return Waitings.WAIT_POINT_FIVE;

		paperPanelAnim.SetTrigger(ANIM_SHOW);

	}

	void CheckContinousInternet()
	{

        InternetNetwork.Controller().ContinousCheckForInternet();

        if (!InternetNetwork.Controller().IsInternetAvailable()) {
            UniversalPopUp.Controller().ActivateInternetPanel();
        }
        else
        {
            UniversalPopUp.Controller().DeactivateInternetPanel();
        }
    }

	private void InitButtons()
	{
		// The spotlight close button stays hidden until SpotLightOpen shows it.
		spotLightImageCloseButton.gameObject.SetActive(false);


		spotLightImageCloseButton.onClick.AddListener(() => {
			SpotLightClose();
		});

		dhakaCityButton.onClick.AddListener(() => {
		   audioController.PlayCommonSound(CommonSounds.ButtonTap);
			DhakaCityPressed();
		});

		dhakaCityEnterButton.onClick.AddListener(() => {
			audioController.PlayCommonSound(CommonSounds.ButtonTap);
			DhakaCityEnter();
		});

		divisionPanelAnimator = dhakaDivisionPanel.GetComponent<Animator>();

		mainpanelAnimator = bangladeshPanel.GetComponent<Animator>();


	}

	void DhakaCityPressed()
	{
		SpotLightOpen(animParaMeter);
	}

	/// <summary>
	/// The back subscriber and controller reference are set before the coroutine starts, so back
	/// handling works as soon as the division appears.
	/// </summary>
	void DhakaCityEnter()
	{
		dhakaDivisionController.SetBackButton();
		dhakaDivisionController.SetMapSelectionController(this);
		StartCoroutine(PressingDhakaCity());
	}

	/// <summary>
	/// Fires the exit trigger, waits 1 s, swaps the country panel back in and replays the paper
	/// panel's show trigger.
	/// </summary>
	public IEnumerator DhakaCityDismissed()
	{
		dhakaDivisionAnim.SetTrigger(ANIM_EXIT);
		yield return Waitings.WAIT_ONE;
		bangladeshPanel.SetActive(true);
		dhakaDivisionPanel.SetActive(false);


		paperPanelAnim.SetTrigger(ANIM_SHOW);

		yield return Waitings.WAIT_ONE;

	}

	public IEnumerator BDPanelDismissed()
	{
		yield return new WaitForSeconds(0.5f);

		worldMapController.ActivateWorldMap();
		bangladeshMainPanel.SetActive(false);

	}

	/// <summary>
	/// Re-adds the enter listener after DhakaDivisionController.HudBackPressed has cleared all
	/// listeners on its enter button.
	/// </summary>
	internal void SetEnterListener()
	{

		dhakaCityEnterButton.onClick.AddListener(() => {
			audioController.PlayCommonSound(CommonSounds.ButtonTap);
			DhakaCityEnter();
		});

	}

	/// <summary>
	/// Closes the spotlight and sends the paper panel out, swaps panels after 0.6 s, then shows the
	/// division 0.5 s later.
	/// </summary>
	IEnumerator PressingDhakaCity()
	{

		SpotLightClose();
		paperPanelAnim.SetTrigger(ANIM_EXIT);
		yield return Waitings.WAIT_POINT_SIX;
		dhakaDivisionPanel.SetActive(true);
		bangladeshPanel.SetActive(false);

		yield return Waitings.WAIT_POINT_FIVE;
		dhakaDivisionAnim.SetTrigger(ANIM_SHOW);
		yield return Waitings.WAIT_ONE;

	}

	public void SpotLightClose()
	{
		animSpotLightDefault.SetTrigger("default");
		spotLightImageCloseButton.gameObject.SetActive(false);
	}

	public void SpotLightOpen(string animParaMeter)
	{
		animDhaka.SetTrigger(animParaMeter);
		spotLightImageCloseButton.gameObject.SetActive(true);
	}

	public void HudBackPressed() {

		audioController.PlayCommonSound(CommonSounds.BackButton);
		HUD.Controller().PopBackSubscriber();
		StartCoroutine(BDPanelDismissed());
	}

	/// <summary>
	/// Stores the world map controller that BDPanelDismissed reactivates and registers this screen
	/// for HUD back presses.
	/// </summary>
	public void Push(WorldmapController wmc){

		worldMapController= wmc;
		HUD.Controller().PushBackSubscriber(this);
		Debug.Log("Push World Map");
	}
}
