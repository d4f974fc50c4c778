/*
 * Base for world-map country buttons: a click disables the button and hands the stored
 * WorldmapController to the subclass's OnClick as its IButtonClickUser.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class CountryButton : MonoBehaviour
{
    public Button button;

    private WorldmapController worldmapController;

    void Start()
    {
        button.onClick.AddListener(() =>
        {
            // Disabling before OnClick blocks repeat clicks until ResetButton runs; if Initiate
            // was never called, OnClick receives null.
            button.interactable = false;
            OnClick(worldmapController);
        });
    }

    public abstract void OnClick(IButtonClickUser buttonClickUser);

    public void Initiate(WorldmapController worldmapController)
    {
        this.worldmapController = worldmapController;
    }

    public void ResetButton()
    {
        button.interactable = true;
    }
}
