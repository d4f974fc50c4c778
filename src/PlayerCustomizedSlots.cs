/*
 * Dresses a character by spawning item prefabs from the ItemList under fixed anchor objects, such
 * as the head, chest, arm, shoulder, shin, feet and right-hand anchors, and by swapping materials
 * and texture offsets on the shirt, pant, shoe, bat and body renderers. Each public Set method
 * clears the anchors it is about to fill, spawns or retextures the new items, and records the
 * choice in a PlayerEquipedSetup that GetPlayerEquipedSetUp returns. Armour and costume sets raise
 * hasArmour, and the next shirt, pant or shoe change sees that flag and calls
 * ResetAllCustomization before applying itself. Awake must run before any Set call, because it
 * caches the renderers, creates the setup record and builds the left-to-right shoe map.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerCustomizedSlots : MonoBehaviour
{
    [Header("Hair slot")]
    [Space(4)]
    public GameObject hairBuiltIn;

    [Header("Hair_helmet slot")]
    [Space(4)]
    public GameObject hair_helmet;

    [Header("ChestPlate slot")]
    [Space(4)]
    public GameObject chestPlate;

    [Header("PauldronLeft slot")]
    [Space(4)]
    public GameObject pauldronLeft;

    [Header("PauldronRight slot")]
    [Space(4)]
    public GameObject pauldronRight;

    [Header("ArmPadleft slot")]
    [Space(4)]
    public GameObject armPadleft;

    [Header("RightArmPadslot")]
    [Space(4)]
    public GameObject armPadRight;

    [Header("ShinGuardLeft")]
    [Space(4)]
    public GameObject shinGuardLeft;


    [Header("ShinGuardRight")]
    [Space(4)]
    public GameObject shinGuardRight;

    /// <summary>
    /// Both feet anchors receive shoe prefabs; CheckPreviousShoe keeps children with a BoxCollider,
    /// while RemoveFootLefttItemFromSlot and RemoveFootRightItemFromSlot clear everything.
    /// </summary>
    [Header("Feet slot")]
    [Space(4)]
    public GameObject feetLeft;
    [Space(4)]
    public GameObject feetRight;


    /// <summary>
    /// The built-in bat is never destroyed here: its MeshRenderer is toggled, and its material
    /// offset gives the look of texture-only bat items.
    /// </summary>
    [Header("Bat slots")]
    [Space(4)]
    public GameObject bat;
    /// <summary>
    /// Child 0 is treated as the built-in bat holder that NoBatInHand and ShowBatInHand toggle, and
    /// child 1 as a spawned prefab bat that RemoveBatItemFromSlot destroys.
    /// </summary>
    public GameObject rightHand;


    /// <summary>
    /// Plain-mesh parts whose Renderers Init caches; each needs a Renderer, or the material calls
    /// below fail.
    /// </summary>
    public GameObject shirt;
    public GameObject pant;
    public GameObject shoe;
    public GameObject body;

    /// <summary>
    /// Cached renderers, null until Init has run in Awake.
    /// </summary>
    private Renderer shirtMat;
    private Renderer pantMat;
    private Renderer shoeMat;
    private Renderer batMat;
    private Renderer bodyMat;


    /// <summary>
    /// Record of what is worn; Set methods and DefaultPlayerEquipedSetup write into it.
    /// </summary>
    private PlayerEquipedSetup playerEquipedSetup;

    // ITEM LIST SCRIPTABLE
    public ItemList itemlist;

    /// <summary>
    /// Maps each left shoe item to its right partner, so one SetShoeSlot call with the left item
    /// can dress both feet; only left items are keys.
    /// </summary>
    private Dictionary<SlotItemName, SlotItemName> shoeNames;

    /// <summary>
    /// Init comes first because every later step here uses playerEquipedSetup; passing true to
    /// DefaultPlayerEquipedSetup writes defaults without reading GameController.
    /// </summary>
    private void Awake()
    {
        Init();
        RemoveHairItemFromSlot();
        hairBuiltIn.SetActive(true);
        InitShoeName();
        DefaultPlayerEquipedSetup(true);
    }

    private void Start()
    {

    }

    private void Init()
    {
        shirtMat = shirt.GetComponent<Renderer>();
        pantMat = pant.GetComponent<Renderer>();
        shoeMat = shoe.GetComponent<Renderer>();
        batMat = bat.GetComponent<Renderer>();
        bodyMat = body.GetComponent<Renderer>();

        // The record starts with no armour and default hair, which matches the built-in hair being
        // shown in Awake.
        playerEquipedSetup = new PlayerEquipedSetup();
        playerEquipedSetup.hasArmour = false;
        playerEquipedSetup.head = SlotItemName.defaultHair;
    }

    /// <summary>
    /// Only the visible hair changes; playerEquipedSetup.head keeps whatever head item was last
    /// recorded.
    /// </summary>
    public void SetDefaultHair()
    {
        RemoveHairItemFromSlot();
        hairBuiltIn.SetActive(true);
    }

    public void SetFaceSlot(SlotItemName itemName)
    {
    }

    /// <summary>
    /// Skin is picked by shifting the body texture's offset rather than swapping its material;
    /// Renderer.material gives this renderer its own material instance, so other bodies are
    /// unaffected.
    /// </summary>
    public void SetSkinSlot(SlotItemName itemName)
    {
        bodyMat.material.SetTextureOffset("_MainTex", itemlist.GetItems(itemName).textureOffset);

        playerEquipedSetup.skinColor = itemName;
        Debug.Log("Player skin color: " + itemName);
    }

    /// <summary>
    /// The old head item is cleared before the new prefab is spawned, so head items replace rather
    /// than stack; hasArmour and the other armour anchors are left as they are.
    /// </summary>
    public void SetHeadSlot(SlotItemName itemName)
    {
        hairBuiltIn.SetActive(false);
        RemoveHairItemFromSlot();
        GameObject item = Instantiate(itemlist.GetItems(itemName).prefab, hair_helmet.transform);
        playerEquipedSetup.head = itemName;

    }

   
    /// <summary>
    /// Costume sets are keyed by their helmet item: every armour anchor is cleared, each branch
    /// picks the head, cape and shoe items, and the shirt and pant switch to a shared costume body
    /// material that is placed by the helmet's texture offset.
    /// </summary>
    public void SetCostumeSlots(SlotItemName HeadSlotItemName, bool fromStriker = false)
    {
        hairBuiltIn.SetActive(false);

        playerEquipedSetup.armourChest = HeadSlotItemName;
        playerEquipedSetup.hasArmour = true;

        SlotItemName headItemSlotName = SlotItemName.arrowArmour_head;
        SlotItemName capeItemSlotName = SlotItemName.batmanCape;
        SlotItemName leftArmItemSlotName = SlotItemName.arrowArmour_armL;
        SlotItemName rigtArmItemSlotName = SlotItemName.arrowArmour_armR;
        SlotItemName leftShouldorItemSlotName = SlotItemName.arrowArmour_shoulderL;
        SlotItemName rightShouldorItemSlotName = SlotItemName.arrowArmour_shoulderR;
        SlotItemName leftShinItemSlotName = SlotItemName.arrowArmour_shinL;
        SlotItemName rightShinItemSlotName = SlotItemName.arrowArmour_shinR;
        SlotItemName leftshoeItemSlotName = SlotItemName.arrowArmour_shoeL;
        SlotItemName rightshoeItemSlotName = SlotItemName.arrowArmour_shoeR;


        RemoveHairItemFromSlot();
        RemoveChestItemFromSlot();
        RemoveArmPadleftItemFromSlot();
        RemoveArmPadRightItemFromSlot();
        RemovePauldronLeftItemFromSlot();
        RemovePauldronRightItemFromSlot();
        RemoveShinGuardLeftItemFromSlot();
        RemoveShinGuardRightItemFromSlot();


        // With fromStriker true, the feet anchors keep their current children, and the costume
        // shoes spawned at the end are added beside them.
        if (!fromStriker)
        {
            RemoveFootLefttItemFromSlot();
            RemoveFootRightItemFromSlot();
        }



        if (HeadSlotItemName == SlotItemName.batmanHelmet)
        {
            headItemSlotName = SlotItemName.batmanHelmet;
            capeItemSlotName = SlotItemName.batmanCape;

            shirtMat.material = itemlist.GetItems(SlotItemName.boyCostumeBodyMat).material;
            pantMat.material = itemlist.GetItems(SlotItemName.boyCostumeBodyMat).material;

            Vector2 headTextureOffset = itemlist.GetItems(headItemSlotName).textureOffset;
            // The shirt takes only the helmet offset's y, with x forced to 0, while the pant takes
            // both values; a helmet offset of (0.5, 0.25) gives the shirt (0, 0.25) and the pant
            // (0.5, 0.25).
            shirtMat.material.SetTextureOffset("_MainTex", new Vector2(0, headTextureOffset.y));
            pantMat.material.SetTextureOffset("_MainTex", new Vector2(headTextureOffset.x, headTextureOffset.y));

            leftshoeItemSlotName = SlotItemName.batmanShoeL;
            rightshoeItemSlotName = SlotItemName.batmanShoeR;
        }
        else if (HeadSlotItemName == SlotItemName.supermanHelmet)
        {
            headItemSlotName = SlotItemName.supermanHelmet;
            capeItemSlotName = SlotItemName.supermanCape;

            shirtMat.material = itemlist.GetItems(SlotItemName.boyCostumeBodyMat).material;
            pantMat.material = itemlist.GetItems(SlotItemName.boyCostumeBodyMat).material;

            Vector2 headTextureOffset = itemlist.GetItems(headItemSlotName).textureOffset;
            shirtMat.material.SetTextureOffset("_MainTex", new Vector2(0, headTextureOffset.y));
            pantMat.material.SetTextureOffset("_MainTex", new Vector2(headTextureOffset.x, headTextureOffset.y));

            leftshoeItemSlotName = SlotItemName.supermanShoeL;
            rightshoeItemSlotName = SlotItemName.supermanShoeR;
        }
        else if (HeadSlotItemName == SlotItemName.spidermanHelmet)
        {
            headItemSlotName = SlotItemName.spidermanHelmet;
            shirtMat.material = itemlist.GetItems(SlotItemName.boyCostumeBodyMat).material;
            pantMat.material = itemlist.GetItems(SlotItemName.boyCostumeBodyMat).material;

            Vector2 headTextureOffset = itemlist.GetItems(headItemSlotName).textureOffset;
            shirtMat.material.SetTextureOffset("_MainTex", new Vector2(0, headTextureOffset.y));
            pantMat.material.SetTextureOffset("_MainTex", new Vector2(headTextureOffset.x, headTextureOffset.y));

            leftshoeItemSlotName = SlotItemName.spidermanSholeL;
            rightshoeItemSlotName = SlotItemName.spidermanSholeR;
        }
        else if (HeadSlotItemName == SlotItemName.supergirlHelmet)
        {
            headItemSlotName = SlotItemName.supergirlHelmet;
            capeItemSlotName = SlotItemName.supergirlCape;
            shirtMat.material = itemlist.GetItems(SlotItemName.girlCostumeBodyMat).material;
            pantMat.material = itemlist.GetItems(SlotItemName.girlCostumeBodyMat).material;

            Vector2 headTextureOffset = itemlist.GetItems(headItemSlotName).textureOffset;
            Vector2 supergirlCapetextureOffset = itemlist.GetItems(SlotItemName.supergirlCape).textureOffset;
            shirtMat.material.SetTextureOffset("_MainTex", new Vector2(0, headTextureOffset.y));
            pantMat.material.SetTextureOffset("_MainTex", new Vector2(headTextureOffset.x, headTextureOffset.y));
            leftshoeItemSlotName = SlotItemName.supergirlShoeL;
            rightshoeItemSlotName = SlotItemName.supergirlShoeR;
        }
        else if (HeadSlotItemName == SlotItemName.wondarwomanHelmet)
        {
            headItemSlotName = SlotItemName.wondarwomanHelmet;
            capeItemSlotName = SlotItemName.wondarwomanCrown;
            shirtMat.material = itemlist.GetItems(SlotItemName.girlCostumeBodyMat).material;
            pantMat.material = itemlist.GetItems(SlotItemName.girlCostumeBodyMat).material;

            Vector2 headTextureOffset = itemlist.GetItems(headItemSlotName).textureOffset;
            Vector2 girlCapetextureOffset = itemlist.GetItems(SlotItemName.wondarwomanCrown).textureOffset;
            shirtMat.material.SetTextureOffset("_MainTex", new Vector2(0, headTextureOffset.y));
            pantMat.material.SetTextureOffset("_MainTex", new Vector2(headTextureOffset.x, headTextureOffset.y));

            leftshoeItemSlotName = SlotItemName.wondarwomanShoeL;
            rightshoeItemSlotName = SlotItemName.wondarwomanShoeR;
        }


        // For wondarwomanHelmet the second item, wondarwomanCrown, also goes under the head anchor
        // rather than on the chest.
        if (HeadSlotItemName == SlotItemName.wondarwomanHelmet)
        {
            GameObject item = Instantiate(itemlist.GetItems(headItemSlotName).prefab, hair_helmet.transform);
            GameObject capeItem = Instantiate(itemlist.GetItems(capeItemSlotName).prefab, hair_helmet.transform);
        }
        else
        {
            GameObject item = Instantiate(itemlist.GetItems(headItemSlotName).prefab, hair_helmet.transform);
        }
     

        // These two helmets leave the chest anchor empty; every other costume hangs its cape on
        // chestPlate.
        if (HeadSlotItemName == SlotItemName.wondarwomanHelmet || HeadSlotItemName == SlotItemName.spidermanHelmet)
        {
            RemoveChestItemFromSlot();
        }
        else
        {
            GameObject capeItem = Instantiate(itemlist.GetItems(capeItemSlotName).prefab, chestPlate.transform);
        }
        


        // Shoes are spawned last, on both feet, for every costume.
        GameObject feetLeftItem = Instantiate(itemlist.GetItems(leftshoeItemSlotName).prefab, feetLeft.transform);
        GameObject feetLRightItem = Instantiate(itemlist.GetItems(rightshoeItemSlotName).prefab, feetRight.transform);
    }

    /// <summary>
    /// Each chest item selects a matching head, arm, shoulder, shin and shoe set, and every one of
    /// the ten anchors, including the chest anchor with the chest item itself, gets one new
    /// instance after being cleared.
    /// </summary>
    public void SetArmourSlots(SlotItemName ChestSlotItemName, bool fromStriker = false)
    {

        hairBuiltIn.SetActive(false);
        playerEquipedSetup.armourChest = ChestSlotItemName;
        playerEquipedSetup.hasArmour = true;

        RemoveHairItemFromSlot();
        RemoveChestItemFromSlot();
        RemoveArmPadleftItemFromSlot();
        RemoveArmPadRightItemFromSlot();
        RemovePauldronLeftItemFromSlot();
        RemovePauldronRightItemFromSlot();
        RemoveShinGuardLeftItemFromSlot();
        RemoveShinGuardRightItemFromSlot();
        if (!fromStriker)
        {
            RemoveFootLefttItemFromSlot();
            RemoveFootRightItemFromSlot();
        }




        // These defaults equal the arrowArmour branch, so a chest item that matches no branch is
        // still spawned on the chest, surrounded by arrowArmour pieces.
        SlotItemName headSlotItemName = SlotItemName.arrowArmour_head;
        SlotItemName leftArmSlotItemName = SlotItemName.arrowArmour_armL;
        SlotItemName rigtArmSlotItemName = SlotItemName.arrowArmour_armR;
        SlotItemName leftShouldorSlotItemName = SlotItemName.arrowArmour_shoulderL;
        SlotItemName rightShouldorSlotItemName = SlotItemName.arrowArmour_shoulderR;
        SlotItemName leftShinSlotItemName = SlotItemName.arrowArmour_shinL;
        SlotItemName rightShinSlotItemName = SlotItemName.arrowArmour_shinR;
        SlotItemName leftshoeSlotItemName = SlotItemName.arrowArmour_shoeL;
        SlotItemName rightshoeSlotItemName = SlotItemName.arrowArmour_shoeR;




        if (ChestSlotItemName == SlotItemName.arrowArmour_chest)
        {
            //head
            headSlotItemName = SlotItemName.arrowArmour_head;

            //shoulder
            leftArmSlotItemName = SlotItemName.arrowArmour_armL;
            rigtArmSlotItemName = SlotItemName.arrowArmour_armR;

            //clavicle
            leftShouldorSlotItemName = SlotItemName.arrowArmour_shoulderL;
            rightShouldorSlotItemName = SlotItemName.arrowArmour_shoulderR;

            //ShinGuard
            leftShinSlotItemName = SlotItemName.arrowArmour_shinL;
            rightShinSlotItemName = SlotItemName.arrowArmour_shinR;

            //Foot
            leftshoeSlotItemName = SlotItemName.arrowArmour_shoeL;
            rightshoeSlotItemName = SlotItemName.arrowArmour_shoeR;

        }
        else if (ChestSlotItemName == SlotItemName.castleArmour_chest)
        {

            //head
            headSlotItemName = SlotItemName.castleArmour_head;

            //shoulder
            leftArmSlotItemName = SlotItemName.castleArmour_armL;
            rigtArmSlotItemName = SlotItemName.castleArmour_armR;

            //clavicle
            leftShouldorSlotItemName = SlotItemName.castleArmour_shoulderL;
            rightShouldorSlotItemName = SlotItemName.castleArmour_shoulderR;

            //ShinGuard
            leftShinSlotItemName = SlotItemName.castleArmour_shinL;
            rightShinSlotItemName = SlotItemName.castleArmour_shinR;

            //Foot
            leftshoeSlotItemName = SlotItemName.castleArmour_shoeL;
            rightshoeSlotItemName = SlotItemName.castleArmour_shoeR;

        }
        else if (ChestSlotItemName == SlotItemName.lionArmour_chest)
        {
            //head
            headSlotItemName = SlotItemName.lionArmour_head;

            //shoulder
            leftArmSlotItemName = SlotItemName.lionArmour_armL;
            rigtArmSlotItemName = SlotItemName.lionArmour_armR;

            //clavicle
            leftShouldorSlotItemName = SlotItemName.lionArmour_shoulderL;
            rightShouldorSlotItemName = SlotItemName.lionArmour_shoulderR;

            //ShinGuard
            leftShinSlotItemName = SlotItemName.lionArmour_shinL;
            rightShinSlotItemName = SlotItemName.lionArmour_shinR;

            //Foot
            leftshoeSlotItemName = SlotItemName.lionArmour_shoeL;
            rightshoeSlotItemName = SlotItemName.lionArmour_shoeR;
        }
        else if (ChestSlotItemName == SlotItemName.maxbayArmour_chest)
        {
            //head
            headSlotItemName = SlotItemName.maxbayArmour_head;

            //shoulder
            leftArmSlotItemName = SlotItemName.maxbayArmour_armL;
            rigtArmSlotItemName = SlotItemName.maxbayArmour_armR;

            //clavicle
            leftShouldorSlotItemName = SlotItemName.maxbayArmour_shoulderL;
            rightShouldorSlotItemName = SlotItemName.maxbayArmour_shoulderR;

            //ShinGuard
            leftShinSlotItemName = SlotItemName.maxbayArmour_shinL;
            rightShinSlotItemName = SlotItemName.maxbayArmour_shinR;

            //Foot
            leftshoeSlotItemName = SlotItemName.maxbayArmour_shoeL;
            rightshoeSlotItemName = SlotItemName.maxbayArmour_shoeR;

        }
        else if (ChestSlotItemName == SlotItemName.worriorArmour_chest)
        {
            //head
            headSlotItemName = SlotItemName.worriorArmour_head;

            //shoulder
            leftArmSlotItemName = SlotItemName.worriorArmour_armL;
            rigtArmSlotItemName = SlotItemName.worriorArmour_armR;

            //clavicle
            leftShouldorSlotItemName = SlotItemName.worriorArmour_shoulderL;
            rightShouldorSlotItemName = SlotItemName.worriorArmour_shoulderR;

            //ShinGuard
            leftShinSlotItemName = SlotItemName.worriorArmour_shinL;
            rightShinSlotItemName = SlotItemName.worriorArmour_shinR;

            //Foot
            leftshoeSlotItemName = SlotItemName.worriorArmour_shoeL;
            rightshoeSlotItemName = SlotItemName.worriorArmour_shoeR;

        }

        // Every looked-up item needs a prefab, since Unity's Instantiate throws ArgumentException
        // on null.
        GameObject helmetItem = Instantiate(itemlist.GetItems(headSlotItemName).prefab, hair_helmet.transform);
        GameObject chestPlateItem = Instantiate(itemlist.GetItems(ChestSlotItemName).prefab, chestPlate.transform);
        GameObject armPadLeftItem = Instantiate(itemlist.GetItems(leftArmSlotItemName).prefab, armPadleft.transform);
        GameObject armPadleftRightItem = Instantiate(itemlist.GetItems(rigtArmSlotItemName).prefab, armPadRight.transform);
        GameObject shinGuardLeftItem = Instantiate(itemlist.GetItems(leftShinSlotItemName).prefab, shinGuardLeft.transform);
        GameObject shinGuardRightItem = Instantiate(itemlist.GetItems(rightShinSlotItemName).prefab, shinGuardRight.transform);
        GameObject feetLeftItem = Instantiate(itemlist.GetItems(leftshoeSlotItemName).prefab, feetLeft.transform);
        GameObject feetLRightItem = Instantiate(itemlist.GetItems(rightshoeSlotItemName).prefab, feetRight.transform);
        GameObject pauldronLeftItem = Instantiate(itemlist.GetItems(leftShouldorSlotItemName).prefab, pauldronLeft.transform);
        GameObject pauldronRightItem = Instantiate(itemlist.GetItems(rightShouldorSlotItemName).prefab, pauldronRight.transform);
    }

    /// <summary>
    /// CheckCostumeRemoval runs first, so when armour or a costume is worn the whole outfit returns
    /// to defaults before this shirt material and offset are applied.
    /// </summary>
    public void SetShirtSlot(SlotItemName itemName)
    {
        CheckCostumeRemoval();

        Vector2 textureOffset = itemlist.GetItems(itemName).textureOffset;
        shirtMat.material = itemlist.GetItems(itemName).material;
        shirtMat.material.SetTextureOffset("_MainTex", textureOffset);
        playerEquipedSetup.shirt = itemName;
    }

    /// <summary>
    /// Same order as SetShirtSlot: an active armour or costume set is reset before the pant
    /// material changes.
    /// </summary>
    public void SetPantSlot(SlotItemName itemName)
    {
        CheckCostumeRemoval();

        Vector2 textureOffset = itemlist.GetItems(itemName).textureOffset;
        pantMat.material = itemlist.GetItems(itemName).material;
        pantMat.material.SetTextureOffset("_MainTex", textureOffset);
        playerEquipedSetup.pant = itemName;
    }

    /// <summary>
    /// A shoe item with a prefab hides the built-in shoe and spawns the left item plus its right
    /// partner from shoeNames; an item without one reshows the built-in shoe with the item's
    /// material and offset.
    /// </summary>
    public void SetShoeSlot(SlotItemName itemName)
    {
        CheckCostumeRemoval();
        CheckPreviousShoe();
        // A Unity object converts to false when it is null or destroyed, which selects the
        // texture-only branch.
        if (itemlist.GetItems(itemName).prefab)
        {
            shoe.SetActive(false);   // natural shoes prefab
            GameObject item = Instantiate(itemlist.GetItems(itemName).prefab, feetLeft.transform);
            // This lookup throws KeyNotFoundException for any prefab shoe that is not a left-shoe
            // key added in InitShoeName.
            Debug.Log("ShoeNames: " + shoeNames[itemName]);
            GameObject item2 = Instantiate(itemlist.GetItems(shoeNames[itemName]).prefab, feetRight.transform);

        }
        else
        {
            Vector2 textureOffset = itemlist.GetItems(itemName).textureOffset;
            shoeMat.material = itemlist.GetItems(itemName).material;
            shoeMat.material.SetTextureOffset("_MainTex", textureOffset);
            shoe.SetActive(true);   // natural shoes prefab
        }
        playerEquipedSetup.shoe = itemName;
    }

    /// <summary>
    /// Unity's Destroy takes effect only after the current frame's update, so childCount and child
    /// indices stay fixed during each loop and every child without a BoxCollider is reached.
    /// </summary>
    private void CheckPreviousShoe()
    {
        if (feetLeft.transform.childCount > 0)
        {
            for (int i = 0; i < feetLeft.transform.childCount; i++)
            {
                if (feetLeft.transform.GetChild(i).GetComponent<BoxCollider>())
                {
                    continue;
                }
                Destroy(feetLeft.transform.GetChild(i).gameObject);
            }
        }
        
        if (feetRight.transform.childCount > 0)
        {
            for (int i = 0; i < feetRight.transform.childCount; i++)
            {
                if (feetRight.transform.GetChild(i).GetComponent<BoxCollider>())
                {
                    continue;
                }
                Destroy(feetRight.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// A prefab bat is spawned on rightHand and the built-in mesh is hidden; a texture-only bat
    /// reuses the built-in mesh with the item's offset, and the choice is recorded in bat.
    /// </summary>
    public void SetBatSlot(SlotItemName itemName)
    {
        // Destroys any earlier spawned bat first, so a new prefab bat replaces it rather than
        // stacking on it.
        RemoveBatItemFromSlot();
        if (itemlist.GetItems(itemName).prefab)
        {
            //natural bat disabled
            bat.GetComponent<MeshRenderer>().enabled = false;
            GameObject item = Instantiate(itemlist.GetItems(itemName).prefab, rightHand.transform);
            Debug.Log("Bat change");
        }
        else
        {
            //natural bat enabled
            bat.GetComponent<MeshRenderer>().enabled = true;
            Vector2 textureOffset = itemlist.GetItems(itemName).textureOffset;
            batMat.material.SetTextureOffset("_MainTex", textureOffset);
            Debug.Log("Bat change basic");
        }
        playerEquipedSetup.bat = itemName;
    }

    /// <summary>
    /// Always spawns a prefab and hides the built-in mesh, so the item must have a prefab; the
    /// choice is recorded in batSlot, not bat.
    /// </summary>
    public void SetBatSlotChange(SlotItemName itemName)
    {
        bat.GetComponent<MeshRenderer>().enabled = false;
        RemoveBatItemFromSlot();
        GameObject item = Instantiate(itemlist.GetItems(itemName).prefab, rightHand.transform);
        playerEquipedSetup.batSlot = itemName;
    }

    /// <summary>
    /// Restores built-in hair, shoe and bat, clears every armour and foot anchor, and zeroes the
    /// offsets on shirt, pant, shoe and bat; shirt and pant get tops00 and skirt00 when AvatarIndex
    /// is above 5, otherwise shirt00 and pant00.
    /// </summary>
    public void ResetAllCustomization()
    {
        RemoveHairItemFromSlot();
        hairBuiltIn.SetActive(true);

        RemoveChestItemFromSlot();
        RemoveArmPadleftItemFromSlot();
        RemoveArmPadRightItemFromSlot();
        RemovePauldronLeftItemFromSlot();
        RemovePauldronRightItemFromSlot();
        RemoveShinGuardLeftItemFromSlot();
        RemoveShinGuardRightItemFromSlot();
        // Unlike CheckPreviousShoe, these helpers clear every child under the feet anchors,
        // including children with a BoxCollider.
        RemoveFootLefttItemFromSlot();
        RemoveFootRightItemFromSlot();
        shoe.SetActive(true);
        playerEquipedSetup.shoe = SlotItemName.sandle00;

        RemoveBatItemFromSlot();

        // Only shoe and bat are recorded here; shirt, pant, head and hasArmour in the record stay
        // as they were, and CheckCostumeRemoval clears hasArmour afterwards.
        bat.SetActive(true);
        bat.GetComponent<MeshRenderer>().enabled = true;
        playerEquipedSetup.bat = SlotItemName.bat1;

        //player default shirt n pant
        if (GameController.Controller().DataManager.GamePlayer.AvatarIndex > 5)
        {
            shirtMat.material = itemlist.GetItems(SlotItemName.tops00).material; //Tops00
            pantMat.material = itemlist.GetItems(SlotItemName.skirt00).material; //Skirt00
        }
        else
        {
            shirtMat.material = itemlist.GetItems(SlotItemName.shirt00).material; //Shirt00
            pantMat.material = itemlist.GetItems(SlotItemName.pant00).material; //Pant00
        }
        Vector2 textureOffset = Vector2.zero;
        shirtMat.material.SetTextureOffset("_MainTex", textureOffset);
        pantMat.material.SetTextureOffset("_MainTex", textureOffset);

        // Shoe and bat keep their current materials; only their offsets return to (0,0).
        shoeMat.material.SetTextureOffset("_MainTex", textureOffset);

        // Resting bat
        batMat.material.SetTextureOffset("_MainTex", textureOffset);
    }

    /// <summary>
    /// Children carrying a faceMaskController survive, so a face mask stays on through helmet and
    /// costume changes.
    /// </summary>
    private void RemoveHairItemFromSlot()
    {
        for (int i = 0; i < hair_helmet.transform.childCount; i++)
        {
            if (hair_helmet.transform.GetChild(i).GetComponent<faceMaskController>() == null)
            {
                Destroy(hair_helmet.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Only the child at index 1 is destroyed, so child 0, the holder toggled by NoBatInHand and
    /// ShowBatInHand, is never removed.
    /// </summary>
    private void RemoveBatItemFromSlot()
    {
        if (rightHand.transform.childCount > 1)
        {
            Destroy(rightHand.transform.GetChild(1).gameObject); // returning natural bat
        }
    }

    /// <summary>
    /// Any spawned bat is destroyed before the holder is hidden, so ShowBatInHand later brings back
    /// only the built-in bat.
    /// </summary>
    public void NoBatInHand()
    {
        RemoveBatItemFromSlot();
        rightHand.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void ShowBatInHand()
    {
        rightHand.transform.GetChild(0).gameObject.SetActive(true);
        bat.GetComponent<MeshRenderer>().enabled = true;
    }

    /// <summary>
    /// Each of these helpers clears every child under one anchor through NGUITools.DestroyChildren,
    /// with none of the exceptions used by the hair and shoe cleanup.
    /// </summary>
    private void RemoveChestItemFromSlot()
    {
        NGUITools.DestroyChildren(chestPlate.transform);
    }

    private void RemovePauldronLeftItemFromSlot()
    {
        NGUITools.DestroyChildren(pauldronLeft.transform);
    }

    private void RemovePauldronRightItemFromSlot()
    {
        NGUITools.DestroyChildren(pauldronRight.transform);
    }

    private void RemoveArmPadleftItemFromSlot()
    {
        NGUITools.DestroyChildren(armPadleft.transform);
    }

    private void RemoveArmPadRightItemFromSlot()
    {
        NGUITools.DestroyChildren(armPadRight.transform);
    }

    private void RemoveShinGuardLeftItemFromSlot()
    {
        NGUITools.DestroyChildren(shinGuardLeft.transform);
    }

    private void RemoveShinGuardRightItemFromSlot()
    {
        NGUITools.DestroyChildren(shinGuardRight.transform);
    }

    private void RemoveFootRightItemFromSlot()
    {
        NGUITools.DestroyChildren(feetRight.transform);
    }

    private void RemoveFootLefttItemFromSlot()
    {
        NGUITools.DestroyChildren(feetLeft.transform);
    }


    /// <summary>
    /// Returns the record that every Set method and DefaultPlayerEquipedSetup write into.
    /// </summary>
    public PlayerEquipedSetup GetPlayerEquipedSetUp()
    {
        return playerEquipedSetup;
    }

    /// <summary>
    /// The reset runs once, and the flag is then cleared; after SetArmourSlots, a SetShirtSlot call
    /// resets everything, and a following SetPantSlot call only swaps the pant.
    /// </summary>
    private void CheckCostumeRemoval()
    {
        if (playerEquipedSetup.hasArmour)
        {
            ResetAllCustomization();
            playerEquipedSetup.hasArmour = false;
        }
    }

    /// <summary>
    /// Writes only the record and never touches a renderer; with inAwake true it skips
    /// GameController and writes shirt00, pant00 and skirt00, and otherwise an AvatarIndex above 5
    /// sets both pant and skirt to skirt00.
    /// </summary>
    public void DefaultPlayerEquipedSetup(bool inAwake = false)
    {
        playerEquipedSetup.head = SlotItemName.defaultHair;
        if (inAwake)
        {
            playerEquipedSetup.skirt = SlotItemName.skirt00;
            playerEquipedSetup.shirt = SlotItemName.shirt00;
            playerEquipedSetup.pant = SlotItemName.pant00;
        }
        else
        {
            if (GameController.Controller().DataManager.GamePlayer.AvatarIndex > 5)
            {
                playerEquipedSetup.shirt = SlotItemName.tops00;
                playerEquipedSetup.skirt = SlotItemName.skirt00;
                playerEquipedSetup.pant = SlotItemName.skirt00;
            }
            else
            {
                playerEquipedSetup.shirt = SlotItemName.shirt00;
                playerEquipedSetup.pant = SlotItemName.pant00;
            }
        }

        playerEquipedSetup.shoe = SlotItemName.sandle00;
        playerEquipedSetup.bat = SlotItemName.bat1;
        playerEquipedSetup.skinColor = SlotItemName.skin0;
    }

    /// <summary>
    /// Same split as the AvatarIndex case above, driven by isMale; when isMale is true, skirt is
    /// left unchanged.
    /// </summary>
    public void PlayerEquipedSetupCreation(bool isMale)
    {
        if (!isMale)
        {
            playerEquipedSetup.shirt = SlotItemName.tops00;
            playerEquipedSetup.skirt = SlotItemName.skirt00;
            playerEquipedSetup.pant = SlotItemName.skirt00;
        }
        else
        {
            playerEquipedSetup.shirt = SlotItemName.shirt00;
            playerEquipedSetup.pant = SlotItemName.pant00;
        }
    }


    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key, so each left item may appear only
    /// once; a right item is never a key and fails the lookup in SetShoeSlot.
    /// </summary>
    private void InitShoeName()
    {
        shoeNames = new Dictionary<SlotItemName, SlotItemName>();
        shoeNames.Add(SlotItemName.shoe_Female_a_left, SlotItemName.shoe_Female_a_right);
        shoeNames.Add(SlotItemName.shoe_Female_b_left, SlotItemName.shoe_Female_b_right);
        shoeNames.Add(SlotItemName.shoe_Female_c_left, SlotItemName.shoe_Female_c_right);
        shoeNames.Add(SlotItemName.shoe_Female_d_left, SlotItemName.shoe_Female_d_right);
        shoeNames.Add(SlotItemName.shoe_Female_e_left, SlotItemName.shoe_Female_e_right);
        shoeNames.Add(SlotItemName.shoe_Female_f_left, SlotItemName.shoe_Female_f_right);

        shoeNames.Add(SlotItemName.shoe_Common_g_left, SlotItemName.shoe_Common_g_right);
        shoeNames.Add(SlotItemName.shoe_Common_h_left, SlotItemName.shoe_Common_h_right);
        shoeNames.Add(SlotItemName.shoe_Common_i_left, SlotItemName.shoe_Common_i_right);
        shoeNames.Add(SlotItemName.shoe_Common_j_left, SlotItemName.shoe_Common_j_right);
        shoeNames.Add(SlotItemName.shoe_Common_k_left, SlotItemName.shoe_Common_k_right);
        shoeNames.Add(SlotItemName.shoe_Common_l_left, SlotItemName.shoe_Common_l_right);
        shoeNames.Add(SlotItemName.shoe_Common_m_left, SlotItemName.shoe_Common_m_right);
        shoeNames.Add(SlotItemName.shoe_Common_n_left, SlotItemName.shoe_Common_n_right);
        shoeNames.Add(SlotItemName.shoe_Common_o_left, SlotItemName.shoe_Common_o_right);
        shoeNames.Add(SlotItemName.shoe_Common_p_left, SlotItemName.shoe_Common_p_right);
    }
}
