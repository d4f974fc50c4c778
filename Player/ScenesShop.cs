// The scene table's shops: the home shop's packs (coins, VP, fragments, the Velrolor chest) on HomeScene, and the
// cosmetics shop scene GameShop. Built like Scenes.cs: what the code finds and indexes, and no more.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        // What the first scene holds for the shops: the cosmetic item list's art, and the HUD shop's coin pop-up.
        static void BootShops(ItemList items, UniversalPopUp popUp)
        {
            ItemArt(items);
            CoinBuyPopUp coinPopUp = Child("coinBuyPopUp", popUp.universalCoinController.gameObject, typeof(CoinBuyPopUp)).GetComponent<CoinBuyPopUp>();
            coinPopUp.popUpGO = Panel("popUpGO", coinPopUp.gameObject);
            coinPopUp.closePopup = Child("closePopup", coinPopUp.popUpGO, typeof(Button)).GetComponent<Button>();
            coinPopUp.buyButton = Child("buyButton", coinPopUp.popUpGO, typeof(Button)).GetComponent<Button>();
            popUp.universalCoinController.coinBuyPopUp = coinPopUp;
        }

        // The cosmetic asset's art: worn objects (hair, costumes, armour, the special bats and shoes) are prefabs;
        // clothes, skins, sandals and the plain bats are drawn on the model's own mesh, so the asset held a material
        // for them and no prefab (PlayerCustomizedSlots.SetShoeSlot and SetBatSlot take a prefab for a worn object).
        static void ItemArt(ItemList items)
        {
            Regex onMesh = new Regex("^(shirt|pant|skirt|tops|skin|sandle)|^bat[1-6]$|CostumeBodyMat$");
            for (int i = 0; i < items.availableItemsList.Count; i++)
            {
                ItemListNameData item = items.availableItemsList[i];
                if (!onMesh.IsMatch(item.itemName.ToString())) continue;
                item.data.prefab = null;
                item.data.material = new Material { name = item.itemName.ToString() };
                items.availableItemsList[i] = item;
            }
        }

        // HomeScene's shop: ShopHomeControllerNew finds its coin, VP and fragment controllers on its own object.
        static void HomeShop(HomeSceneControllerTemp home)
        {
            GameObject go = Child("shopHomeControllerNew", home.gameObject, typeof(ShopHomeControllerNew), typeof(CoinBuyController),
                typeof(PechaBuyController), typeof(FragmentBuyController));
            ShopHomeControllerNew shop = home.shopHomeControllerNew = go.GetComponent<ShopHomeControllerNew>();
            shop.shopHolder = Panel("shopHolder", go);
            shop.shopHolder.AddComponent<Image>();
            shop.shopHomeGO = Panel("shopHomeGO", shop.shopHolder);
            shop.coinButton = Child("coinButton", shop.shopHomeGO, typeof(Image), typeof(Button)).GetComponent<Button>();
            shop.velrolorPointButton = Child("velrolorPointButton", shop.shopHomeGO, typeof(Image), typeof(Button)).GetComponent<Button>();
            shop.customizeButton = Child("customizeButton", shop.shopHomeGO, typeof(Image), typeof(Button)).GetComponent<Button>();
            shop.platinumChestButton = Child("platinumChestButton", shop.shopHomeGO, typeof(Image), typeof(Button)).GetComponent<Button>();

            CoinBuyController coins = go.GetComponent<CoinBuyController>();
            coins.coinBuyHolder = Panel("coinBuyHolder", shop.shopHolder);
            coins.coinItemList = new List<CoinItem>();
            for (int i = 0; i < 5; i++)
            {
                CoinItem item = Child("coinItemList" + i, coins.coinBuyHolder, typeof(Animator), typeof(CoinItem)).GetComponent<CoinItem>();
                item.loading = Panel("loading", item.gameObject);
                coins.coinItemList.Add(item);
            }
            PechaBuyController pecha = go.GetComponent<PechaBuyController>();
            pecha.pechaBuyHolder = Panel("pechaBuyHolder", shop.shopHolder);
            pecha.pechaItemList = new List<PechaItem>();
            for (int i = 0; i < 5; i++)
            {
                PechaItem item = Child("pechaItemList" + i, pecha.pechaBuyHolder, typeof(Animator), typeof(PechaItem)).GetComponent<PechaItem>();
                item.loading = Panel("loading", item.gameObject);
                pecha.pechaItemList.Add(item);
            }

            // The fragment shop's tile opens it: the scene file's persistent listener.
            FragmentBuyController fragments = go.GetComponent<FragmentBuyController>();
            Child("fragmentButton", shop.shopHomeGO, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(fragments.ActiveFrgamentBuy);
            fragments.fragmentBuyHolder = Panel("fragmentBuyHolder", shop.shopHolder);
            fragments.fragmentsButton = Tab("fragmentsButton", fragments.fragmentBuyHolder);
            fragments.fragPacksButton = Tab("fragPacksButton", fragments.fragmentBuyHolder);
            fragments.fragItems = Child("fragItems", fragments.fragmentBuyHolder);
            fragments.fragPacks = Panel("fragPacks", fragments.fragmentBuyHolder);
            FragBuyPopUp packPopUp = Child("fragBuyPopUp", fragments.fragmentBuyHolder, typeof(FragBuyPopUp)).GetComponent<FragBuyPopUp>();
            packPopUp.popUpPanel = Panel("popUpPanel", packPopUp.gameObject);
            packPopUp.close = Child("close", packPopUp.popUpPanel, typeof(Button)).GetComponent<Button>();
            packPopUp.buy = Child("buy", packPopUp.popUpPanel, typeof(Button)).GetComponent<Button>();
            fragments.fragmentItemList = new List<FragmentItem>();
            fragments.fragmentPackItemList = new List<FragmentPackItem>();
            for (int i = 0; i < 5; i++)
                fragments.fragmentItemList.Add(Child("fragmentItemList" + i, fragments.fragItems, typeof(FragmentItem)).GetComponent<FragmentItem>());
            for (int i = 0; i < 4; i++)
            {
                FragmentPackItem pack = Child("fragmentPackItemList" + i, fragments.fragPacks, typeof(FragmentPackItem)).GetComponent<FragmentPackItem>();
                pack.fragBuyPopUp = packPopUp;
                fragments.fragmentPackItemList.Add(pack);
            }

            BuyPopUp chest = Child("platinumChestBuyPopUp", shop.shopHolder, typeof(Animator), typeof(BuyPopUp)).GetComponent<BuyPopUp>();
            chest.popUpGO = Panel("popUpGO", chest.gameObject);
            chest.closePopup = Child("closePopup", chest.popUpGO, typeof(Button)).GetComponent<Button>();
            chest.buyButton = Child("buyButton", chest.popUpGO, typeof(Button)).GetComponent<Button>();
            shop.platinumChestBuyPopUp = chest;
        }

        // The cosmetics shop: six item tiles, the nine player models, and the buy panel the code reads by child index.
        static void GameShop()
        {
            Hud();
            ShopController shop = new GameObject("ShopController", typeof(ShopController)).GetComponent<ShopController>();
            GameObject holder = Child("ButtonHolder", shop.gameObject, typeof(Animator));
            shop.ButtonHolder = holder.transform;
            for (int i = 0; i < 6; i++) ShopTile(holder, i);
            GameObject models = Child("playerFbxHolder", shop.gameObject);
            shop.playerFbxHolder = models.transform;
            for (int i = 0; i < 9; i++) Model("model" + i, models);
            GameObject buyPanel = Panel("buyPanel", shop.gameObject);
            shop.buyButton = Child("buyButton", buyPanel, typeof(Image), typeof(Button)).GetComponent<Button>();
            Child("coinImage", buyPanel, typeof(Image));
            Child("rpImage", buyPanel, typeof(Image));
            Child("price", buyPanel, typeof(TextMeshProUGUI));
            shop.equipButton = Tab("equipButton", shop.gameObject);
            shop.equipAnim = Child("equipAnim", shop.gameObject, typeof(Animator)).GetComponent<Animator>();
            Child("equipText", shop.equipAnim.gameObject, typeof(TextMeshProUGUI));
        }

        // An item tile: its fifth child shows the item's state; the showcase shows the hair style or the dress sprite.
        static void ShopTile(GameObject holder, int index)
        {
            BuyItem tile = Child("item" + index, holder, typeof(Image), typeof(Button), typeof(BuyItem)).GetComponent<BuyItem>();
            foreach (string part in new[] { "frame", "icon", "cost", "currencyIcon", "itemStatus" }) Child(part, tile.gameObject, typeof(Image));
            tile.hairCollectionM = new GameObject[15];
            tile.hairCollectionF = new GameObject[8];
            tile.shirt = (tile.shirtImageScript = Dress("shirt", tile, 25)).gameObject;
            tile.pant = (tile.pantImageScript = Dress("pant", tile, 25)).gameObject;
            tile.skirt = (tile.skirtImageScript = Dress("skirt", tile, 25)).gameObject;
            tile.skirtTop = (tile.skirtTopImageScript = Dress("skirtTop", tile, 25)).gameObject;
            tile.shoe = (tile.shoeImageScript = Dress("shoe", tile, 26)).gameObject;
            tile.bat = (tile.batImageScript = Dress("bat", tile, 12)).gameObject;
        }

        // A showcase image with one sprite per item of its category (shoes: the index BuyItem shifts for boys).
        static UIDressScript Dress(string name, BuyItem tile, int sprites)
        {
            UIDressScript dress = Child(name, tile.gameObject, typeof(Image), typeof(UIDressScript)).GetComponent<UIDressScript>();
            dress.dressSprites = Sprites(sprites);
            return dress;
        }
    }
}
