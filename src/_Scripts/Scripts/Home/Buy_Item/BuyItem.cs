/*
 * Drives one shop slot button. setItemDescription is called with an item and its position in the
 * list. It sets the status badge to locked, bought or equipped, shows the matching preview object
 * and rewires the button's click. A click deselects every showcase button through the
 * ShopController, highlights this one, passes the item to ShopController.BuyOrEquip and then
 * applies it to the customized player model. The category, the player model and the gender all
 * come from the ShopController. The category is re-read on each setItemDescription call and
 * decides which branch every other method takes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItem : MonoBehaviour
{
    private Image image;
    /// <summary>
    /// Status badge image, taken from the fifth child in Awake; it shows the locked, bought or
    /// equipped sprite.
    /// </summary>
    private Image itemStatus;
    private Button button;

    /// <summary>
    /// Category the slot currently shows; it is set in Start, refreshed in setItemDescription, and
    /// selects the branch in the badge, preview and equip methods.
    /// </summary>
    private ItemCategory itemCategory;

    public ShopController shopController;
    public ItemList itemList;

    public Sprite boxSelected;
    public Sprite boxNotSelected;
    public Sprite boughtSprite;
    public Sprite equipedSprite;
    public Sprite lockedSprite;

    /// <summary>
    /// Hair previews, one array per gender, indexed by the list position passed to
    /// setItemDescription.
    /// </summary>
    public GameObject[] hairCollectionM;
    public GameObject[] hairCollectionF;


    public GameObject  skirt;
    public GameObject  skirtTop;
    public GameObject pant;
    public GameObject shirt;
    public GameObject shoe;
    public GameObject costumeM;
    public GameObject costumeF;
    public GameObject bat;
    private MeshRenderer[] otherBats;

    private PlayerCustomizedSlots currentCustomPlayer;


    public UIDressScript shirtImageScript;
    public UIDressScript pantImageScript;
    public UIDressScript skirtTopImageScript;
    public UIDressScript skirtImageScript;
    public UIDressScript shoeImageScript;
    public UIDressScript batImageScript;

    private IAudioController audioController;

    /// <summary>
    /// Copied from the ShopController in Start; it picks the hair array, the costume object and the
    /// shoe index mapping.
    /// </summary>
    bool isMale = true;
    private GameController gameController;

    // Start is called before the first frame update
    void Awake()
    {
        gameController = GameController.Controller();
        image = GetComponent<Image>();
        // GetChild(4) fails if this object has fewer than five children, so the badge must stay at
        // that child index.
        itemStatus = transform.GetChild(4).GetComponent<Image>();
        button = GetComponent<Button>();

        audioController = AudioController.GetAudioController();


        // Sized from bat's child count at Awake time; children added to bat later are not
        // collected.
        otherBats = new MeshRenderer[bat.transform.childCount];
        for (int i = 0; i < otherBats.Length; i++)
        {
            otherBats[i] = bat.transform.GetChild(i).GetComponent<MeshRenderer>();
        }
    }

    private void Start()
    {
        // These values are copied once here; only the category is refreshed later, in
        // setItemDescription.
        itemCategory = shopController.Category;
        currentCustomPlayer = shopController.CurrentCustomPlayer;
        isMale = shopController.IsMale;

        // The player starts with no bat in hand; only a click on a Bat item shows it again.
        currentCustomPlayer.NoBatInHand();
    }

    /// <summary>
    /// For an item already bought, chooses equipped or bought by comparing the item with the
    /// player's equipped slot for the current category. SkirtTop items are compared with the shirt
    /// slot and Armour items with armourChest. For a category with no branch, the badge keeps
    /// whatever sprite it had.
    /// </summary>
    private void CheckForEquipedItemSetSprite(SlotItemName itemName)
    {
        if (itemCategory == ItemCategory.Head)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.head)
            {
                itemStatus.sprite = equipedSprite;
            }
            else
            {
                itemStatus.sprite = boughtSprite;
            }
        }
        else if (itemCategory == ItemCategory.Shirt)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.shirt)
            {
                itemStatus.sprite = equipedSprite;
            }
            else
            {
                itemStatus.sprite = boughtSprite;
            }
        }
        else if (itemCategory == ItemCategory.Pant)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.pant)
            {
                itemStatus.sprite = equipedSprite;
            }
            else
            {
                itemStatus.sprite = boughtSprite;
            }
        }

        else if (itemCategory == ItemCategory.Skirt)
        { 
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.skirt)
            {
                itemStatus.sprite = equipedSprite;
            }
            else
            {
                itemStatus.sprite = boughtSprite;
            }
        }

        else if (itemCategory == ItemCategory.SkirtTop)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.shirt)
            {
                itemStatus.sprite = equipedSprite;
            }
            else
            {
                itemStatus.sprite = boughtSprite;
            }
        }

        else if (itemCategory == ItemCategory.Shoe)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.shoe)
            {
                itemStatus.sprite = equipedSprite;
            }
            else
            {
                itemStatus.sprite = boughtSprite;
            }
        }

        else if (itemCategory == ItemCategory.Armour)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.armourChest)
            {
                itemStatus.sprite = equipedSprite;
            }
            else
            {
                itemStatus.sprite = boughtSprite;
            }
        }
        else if (itemCategory == ItemCategory.Bat)
        {
            if (itemName == gameController.DataManager.GamePlayer.PlayerEquipedSetup.bat)
            {
                itemStatus.sprite = equipedSprite;
            }
            else
            {
                itemStatus.sprite = boughtSprite;
            }
        }
    }

    /// <summary>
    /// Fills the slot for one item; listCount is the index into the preview arrays and dress
    /// scripts, so it must be within their ranges.
    /// </summary>
    public void setItemDescription(SlotItemName itemName, int listCount)
    {
        itemStatus.enabled = true;
        // The category is refreshed before the badge and preview branches read it, so a slot
        // refilled after the shop switches category follows the new one.
        itemCategory = shopController.Category;

        // GetItems throws if the item name is not in the item list's dictionary.
        if (itemList.GetItems(itemName).isBought)
        {
            CheckForEquipedItemSetSprite(itemName);
        }
        else
        {
            itemStatus.sprite = lockedSprite;
        }

        ShowCaseObjectSelection(itemName, listCount);

        // The same button is refilled on each call, so old listeners are removed first; without
        // this, one click would fire the handlers of every item shown before.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            // Every showcase button is deselected before this one is highlighted, so only this
            // slot ends up selected.
            shopController.DeselectAllShowCaseButton();
            SelectButton();
            InstantiateIteminSlot(itemName);
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
        });
    }

    /// <summary>
    /// Applies the item to the customized player after ShopController.BuyOrEquip, with the category
    /// choosing the slot. Skirt items go into the pant slot and SkirtTop items into the shirt slot,
    /// and Armour uses the costume slots. Every category except Bat hides the bat in hand.
    /// </summary>
    public void InstantiateIteminSlot(SlotItemName itemName)
    {
        // For an item not yet bought, the ShopController's customized player is set before
        // BuyOrEquip runs.
        if (!itemList.GetItems(itemName).isBought)
        {
            shopController.SetCustomizedPlayer();
        }

        shopController.BuyOrEquip(itemName);

        if (itemCategory == ItemCategory.Head)
        {
            currentCustomPlayer.SetHeadSlot(itemName);
            currentCustomPlayer.NoBatInHand();
        }
        else if (itemCategory == ItemCategory.Shirt)
        {
            currentCustomPlayer.SetShirtSlot(itemName);
            currentCustomPlayer.NoBatInHand();
        }
        else if (itemCategory == ItemCategory.Pant)
        {
            currentCustomPlayer.SetPantSlot(itemName);
            currentCustomPlayer.NoBatInHand();
        }
        else if (itemCategory == ItemCategory.Skirt)
        {
            currentCustomPlayer.SetPantSlot(itemName);
            currentCustomPlayer.NoBatInHand();
            
        }
        else if (itemCategory == ItemCategory.SkirtTop)
        {
            currentCustomPlayer.SetShirtSlot(itemName);
            currentCustomPlayer.NoBatInHand();

           
        }
        else if (itemCategory == ItemCategory.Shoe)
        {
            currentCustomPlayer.SetShoeSlot(itemName);
            currentCustomPlayer.NoBatInHand();
        }
        else if (itemCategory == ItemCategory.Armour)
        {
            currentCustomPlayer.SetCostumeSlots(itemName, false);
            currentCustomPlayer.NoBatInHand();
        }
        else if (itemCategory == ItemCategory.Bat)
        {
            currentCustomPlayer.ShowBatInHand();
            currentCustomPlayer.SetBatSlot(itemName);
        }
        
    }

    /// <summary>
    /// Shows one preview object for the item and points its dress script at listCount. Everything
    /// is hidden first, so switching from a shirt to a pant leaves only the pant visible.
    /// </summary>
    private void ShowCaseObjectSelection(SlotItemName itemName, int listCount)
    {

        DisAbleAllShowCaseObject();

        if (itemCategory == ItemCategory.Head)
        {
            if (isMale)
            {
                // listCount indexes the hair array directly; a value past the array's length
                // throws IndexOutOfRangeException.
                hairCollectionM[listCount].SetActive(true);
            }
            else
            {
                hairCollectionF[listCount].SetActive(true);
            }

        }
        else if (itemCategory == ItemCategory.Shirt)
        {
            shirt.SetActive(true);
            shirtImageScript.UpdateDress(listCount);
        }
        else if (itemCategory == ItemCategory.Pant)
        {
            pant.SetActive(true);
            pantImageScript.UpdateDress(listCount);
        }
        else if (itemCategory == ItemCategory.Skirt)
        {
            skirt.SetActive(true);
            skirtImageScript.UpdateDress(listCount);
        }
        else if (itemCategory == ItemCategory.SkirtTop)
        {
            skirtTop.SetActive(true);
            skirtTopImageScript.UpdateDress(listCount);

            
        }
        else if (itemCategory == ItemCategory.Shoe)
        {
            shoe.SetActive(true);

            // Male shoe positions above 9 are shifted by 6 before reaching the dress script; for
            // example, listCount 10 becomes 16 while 9 stays 9. Female positions pass through
            // unchanged.
            int p=0;

            p = listCount;
            if (isMale)
            {
                if (listCount > 9)
                {
                    p = listCount + 6;
                }
                else
                {
                    p = listCount;
                }
            }
            else
            {
                p = listCount;
            }
            shoeImageScript.UpdateDress(p);
        }
        else if (itemCategory == ItemCategory.Armour)
        {
            // The Armour preview only turns on a gender-specific costume object; no dress script
            // is updated.
            if (isMale)
            {
                costumeM.SetActive(true);
            }
            else
            {
                costumeF.SetActive(true);
            }
        }
        else if (itemCategory == ItemCategory.Bat)
        {
            bat.SetActive(true);

            batImageScript.UpdateDress(listCount);
        }
        
    }

    /// <summary>
    /// Hides every preview object, including each hair object for both genders, so a new preview
    /// can be shown alone.
    /// </summary>
    private void DisAbleAllShowCaseObject()
    {
        skirt.SetActive(false);
        skirtTop.SetActive(false);
        pant.SetActive(false);
        shirt.SetActive(false);
        shoe.SetActive(false);
        costumeM.SetActive(false);
        costumeF.SetActive(false);
        bat.SetActive(false);

        for (int i = 0; i < hairCollectionM.Length; i++)
        {
            hairCollectionM[i].SetActive(false);
        }

        for (int i = 0; i < hairCollectionF.Length; i++)
        {
            hairCollectionF[i].SetActive(false);
        }
    }

    /// <summary>
    /// Only the box sprite changes; the status badge is left as it is.
    /// </summary>
    public void DeselectButton()
    {
        image.sprite = boxNotSelected;
    }

    public void SelectButton()
    {
        image.sprite = boxSelected;
    }
}
