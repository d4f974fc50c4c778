/*
 * Opens and closes the Velrolor shop panel. While open it sits on the back-button stack; closing
 * by button or Escape pops it and resets the shop button on the home controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class VelrolorShopController : MonoBehaviour, IBackButtonSubscriber
{
    public GameObject holder;
    public Button closeButton;
    public HomeSceneControllerTemp homeSceneController;

    private void Start()
    {
        closeButton.onClick.AddListener(() =>
        {
            AudioController.GetAudioController().PlayCommonSound(CommonSounds.BackButton);
            DeactivateVelrolorShop();
        });
    }

    public void ActivateVelrolorShop()
    {
        holder.SetActive(true);
        BackButtonController.backController.AddSubscriber(this);
    }

    private void DeactivateVelrolorShop()
    {
        holder.SetActive(false);
        BackButtonController.backController.PopBackButtonSubscriber();
        homeSceneController.ResetVelrolorShopButton();
    }

    public void BackPressed()
    {
        DeactivateVelrolorShop();
    }
}
