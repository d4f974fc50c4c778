/*
 * Drives one selectable item button in the character creation list. setItemDescription caches the
 * controller's current player and category, draws a preview on hairBase and rewires the click. A
 * click asks the controller to deselect every button, marks this one selected and writes the item
 * into the matching slot of the cached player. Head previews use the male or female hair sprite
 * array, and Skin previews show a plain colour swatch.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreationItem : MonoBehaviour
{
    private Image image;

    private Button button;

    private ItemCategory itemCategory;

    public PlayerCreationNewController creationController;

    public ItemList itemList;

    public Sprite boxSelected;

    public Sprite boxNotSelected;

    public Image hairBase;

    public Color32[] skinColor;
    public Color32 baseColor;

    public Sprite[] hairCollectionM;

    public Sprite[] hairCollectionF;

    PlayerCustomizedSlots currentCustomPlayer;

    // Use this for initialization
    void Awake()
    {       
        image = GetComponent<Image>();
        button = GetComponent<Button>();
     
    }

    void Start()
    {
        
    }
    
    /// <summary>
    /// listCount is the index into hairCollectionM, hairCollectionF or skinColor, so for Head and
    /// Skin it must be within the matching array. Old listeners are removed first so a reused
    /// button applies only one item per click.
    /// </summary>
    public void setItemDescription(SlotItemName itemName, int listCount)
    {
        currentCustomPlayer = creationController.CurrentSelectedPlayer;
        itemCategory = creationController.Category;
        ShowCaseObjectSelection(itemName,listCount);
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => {
            Debug.Log("button pressed = " + itemName.ToString());           
            creationController.DeselectAllShowCaseButton();
            SelectButton();
            InstantiateIteminSlot(itemName);
        });
    }
    void ShowCaseObjectSelection( SlotItemName itemName, int hairIndex)
    {
         DisableAllShowCaseObject();
         if(itemCategory==ItemCategory.Head)
         {    
              // Reset the tint because the Skin branch may have left a skin colour on this same
              // image.
              hairBase.color = baseColor; 
              if(creationController.IsMale)
                hairBase.sprite = hairCollectionM[hairIndex];         
              else
                hairBase.sprite = hairCollectionF[hairIndex];  

              hairBase.gameObject.SetActive(true);
         }
         else if(itemCategory == ItemCategory.Skin)
         {
              // With no sprite, a UI Image draws a solid rectangle, so the tint alone becomes the
              // swatch.
              hairBase.sprite = null;   
              hairBase.gameObject.SetActive(true);
              hairBase.color = skinColor[hairIndex];        
         }
    }
    void DisableAllShowCaseObject()
    {
        hairBase.gameObject.SetActive(false);
    }

    //// Button Selection Enabling and Disabling 
    public void DeselectButton()
    {
        this.image.sprite = boxNotSelected;
        this.button.interactable = true;

    }
    
    void SelectButton()
    {
        this.image.sprite = boxSelected;
        // A non-interactable selected button can't be clicked again until DeselectButton restores
        // it.
        this.button.interactable = false; 
    }



    ///// ITEM INSTANTIATION 
    public void InstantiateIteminSlot(SlotItemName itemName)
    {       
        // Uses the category cached in setItemDescription, not the controller's current one. Face
        // items get no preview but are still applied here.
        if (itemCategory == ItemCategory.Head)
        {
            currentCustomPlayer.SetHeadSlot(itemName);
        }
        else if (itemCategory == ItemCategory.Face)
        {
            currentCustomPlayer.SetFaceSlot(itemName);         
        }
        else if (itemCategory == ItemCategory.Skin)
        {
            currentCustomPlayer.SetSkinSlot(itemName);
        }
    }
}
