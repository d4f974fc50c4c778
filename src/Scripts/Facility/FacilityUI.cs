/*
 * Base for a facility button that sits on the same GameObject as its Button and Image. Awake wires
 * the click to show the selected sprite and then call the subclass OnClick with the controller
 * that Initiate set.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class FacilityUI : MonoBehaviour
{
    public Button button;
    public Image buttonImage;
    public Sprite normalSprite;
    public Sprite selectedSprite;
    public IHomeButtonUser controller;

    public abstract void OnClick(IHomeButtonUser controller);

    private void Awake()
    {
        button = GetComponent<Button>();
        buttonImage = GetComponent<Image>();
        button.onClick.AddListener(() => { ButtonClicked(); });
    }

    private void ButtonClicked()
    {
        SelectedState();
        OnClick(controller);
    }    

    public void SelectedState()
    {
        buttonImage.sprite = selectedSprite;
    }

    public void NormalState()
    {
        buttonImage.sprite = normalSprite;
    }

    public void Initiate(IHomeButtonUser controller)
    {
        this.controller = controller;
    }
}
