using UnityEngine;
using UnityEngine.UI;

/// <summary>
///This script will manage a panel that comes onclick of find button in maew matchmaking
///work only for pro and normal vip state. This just gives some guidelines to get over 
///of the energy things
/// </summary>
public class OpsPanel : MonoBehaviour, IBackButtonSubscriber
{
	public GameObject holder;
	public Image backGround; // image that has background blur effect
	public Button closeButton;// button to close the panel
	public Button watchButton; //watch ad button

	public ADs adContoller;//ad controller script 
	private IAudioController audioController; // for audio

	private void Awake()
	{
		audioController = AudioController.GetAudioController();
	}

	// add some listener for inspector settings
	void Start()
	{
		closeButton.onClick.AddListener(() =>
		{
			audioController.PlayCommonSound(CommonSounds.BackButton);
			Deactivate();
		});

		watchButton.onClick.AddListener(() =>
		{
			// The panel leaves the back-button stack before the ad controller takes over.
			Deactivate();
			adContoller.Activate();
		});
	}

	//on activate, a full screen ui panle will be avtive, image for background blur effect
	//plays sound and add itself in the backButton subscriber
	public void Activate()
	{
		holder.SetActive(true);
		backGround.enabled = true;
		// Activate and Deactivate must come in pairs, because Deactivate pops whichever subscriber
		// is on top of the stack.
		BackButtonController.backController.AddSubscriber(this);
		audioController.PlayCommonSound(CommonSounds.Notification);
	}

	//on deactivate, the full screen ui panle will be inactive, image for background blur effect
	//and pop itself from backbutton subscriber
	public void Deactivate()
	{
		holder.SetActive(false);
		backGround.enabled = false;
		BackButtonController.backController.PopBackButtonSubscriber();

	}

	//backbutton subscriber add this script then its uses go back button  to activate its functions
	public void BackPressed()
	{
		audioController.PlayCommonSound(CommonSounds.BackButton);
		Deactivate();
	}
}
