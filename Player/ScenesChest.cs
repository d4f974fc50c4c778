// HomeScene's chests and inventory: the winner-chest popup, the busy-slot notice, the slot popup with its timer,
// video and instant unlock, the chest openings, the free time chest and the chest inventory. The scene file's
// persistent listeners are added here where a public handler has no C# caller and its button plainly triggers it.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>
        /// Builds and wires the home scene's chest UI on go, which must already carry
        /// HomeSceneControllerTemp, ChestController and ChestOpening, since these are fetched with
        /// GetComponent rather than added; home.inventoryController and chests.bsySlotPanel must
        /// also be assigned before this runs, as both are dereferenced.
        /// </summary>
        static void HomeChests(GameObject go)
        {
            HomeSceneControllerTemp home = go.GetComponent<HomeSceneControllerTemp>();
            ChestController chests = go.GetComponent<ChestController>();

            ChestGainPopUp gain = Child("chestGainPopUp", go, typeof(ChestGainPopUp)).GetComponent<ChestGainPopUp>();
            // holderGo is assigned before the buttons and the name text because each of them is
            // created as its child; the same order holds for every popup below.
            gain.holderGo = Panel("holderGo", gain.gameObject);
            gain.okButton = Child("okButton", gain.holderGo, typeof(Button)).GetComponent<Button>();
            gain.closeButton = Child("closeButton", gain.holderGo, typeof(Button)).GetComponent<Button>();
            gain.chestName = Child("chestName", gain.holderGo, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

            // The Animator goes onto the existing busy-slot panel itself, and the close button
            // becomes that panel's child.
            chests.bsySlotNotificationPopUp = chests.bsySlotPanel.AddComponent<Animator>();
            chests.bsySlotNotificationPopUpCloseButton = Child("bsySlotNotificationPopUpCloseButton", chests.bsySlotPanel, typeof(Button)).GetComponent<Button>();

            // The one popup the four slots share.
            ChestPopUpController popUp = Child("chestPopUpController", go, typeof(ChestPopUpController)).GetComponent<ChestPopUpController>();
            popUp.popupWindow = Panel("popupWindow", popUp.gameObject);
            popUp.closeButton = Child("closeButton", popUp.popupWindow, typeof(Button)).GetComponent<Button>();
            popUp.unlockButton = Child("unlockButton", popUp.popupWindow, typeof(Button)).GetComponent<Button>();
            popUp.instantButton = Child("instantButton", popUp.popupWindow, typeof(Button)).GetComponent<Button>();
            popUp.vedioButton = Child("vedioButton", popUp.popupWindow, typeof(Button)).GetComponent<Button>();
            popUp.timerText = Child("timerText", popUp.popupWindow, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            // loading sits beside popupWindow under the popup's own object, not inside the window.
            popUp.loading = Panel("loading", popUp.gameObject);

            // Each of the four fields gets its own separate SilverChestOpening from Opening,
            // bronze, gold and platinum included, each with its own holder, buttons and reward
            // items.
            ChestOpening opening = go.GetComponent<ChestOpening>();
            opening.bronzeChestzOpening = Opening("bronzeChestzOpening", go);
            opening.silverChestOpening = Opening("silverChestOpening", go);
            opening.goldChestOpening = Opening("goldChestOpening", go);
            opening.platinumChestOpening = Opening("platinumChestOpening", go);

            Child("timeChestButton", go, typeof(Button)).GetComponent<Button>().onClick.AddListener(chests.TimeChestButtonClicked);

            InventoryController inventory = home.inventoryController;
            inventory.upperHolder = Panel("upperHolder", inventory.gameObject);
            // lowerHolder is made with Child, not Panel as upperHolder is, and the inventory
            // button is created under it.
            inventory.lowerHolder = Child("lowerHolder", inventory.gameObject);
            Child("chestInventoryButton", inventory.lowerHolder, typeof(Button)).GetComponent<Button>().onClick.AddListener(home.InventoryOpen);
            // The list is replaced rather than appended to, so it holds exactly the four items
            // built below, inventoryChestItemList0 to inventoryChestItemList3 in index order, all
            // under upperHolder.
            inventory.inventoryChestItemList = new List<InventoryChestItem>();
            for (int i = 0; i < 4; i++)
                inventory.inventoryChestItemList.Add(Child("inventoryChestItemList" + i, inventory.upperHolder, typeof(InventoryChestItem)).GetComponent<InventoryChestItem>());
            // A new event replaces whatever was there, so the listener must be added after this
            // assignment; one added to the old event would be lost with it.
            inventory.OnBackFromInventory = new UnityEvent();
            inventory.OnBackFromInventory.AddListener(home.ResetInventoryButton);

            InventoryContentController content = Child("inventoryContentController", inventory.upperHolder, typeof(InventoryContentController)).GetComponent<InventoryContentController>();
            inventory.inventoryContentController = content;
            // Three panels, percentageItemList0 to percentageItemList2, are created under the
            // content controller, and each is given its own imageList from Sized<Image>(3).
            content.percentageItemList = new List<PercentageItemPanel>();
            for (int i = 0; i < 3; i++)
            {
                PercentageItemPanel panel = Child("percentageItemList" + i, content.gameObject, typeof(PercentageItemPanel)).GetComponent<PercentageItemPanel>();
                panel.imageList = Sized<Image>(3);
                content.percentageItemList.Add(panel);
            }
            // When the content controller raises OnStoreEvent, the inventory refreshes through
            // UpdateInventory; as above, the event is created before its listener is attached.
            content.OnStoreEvent = new UnityEvent();
            content.OnStoreEvent.AddListener(inventory.UpdateInventory);
            content.animatedChestGo = Panel("animatedChestGo", content.gameObject);
            content.downAnimatedChestGO = Panel("downAnimatedChestGO", content.gameObject);

            ScrapPopUp scrap = Child("scrapPopUp", content.gameObject, typeof(ScrapPopUp)).GetComponent<ScrapPopUp>();
            content.scrapPopUp = scrap;
            scrap.holder = Panel("holder", scrap.gameObject);
            scrap.scrapButton = Child("scrapButton", scrap.holder, typeof(Button)).GetComponent<Button>();
            scrap.closeButton = Child("closeButton", scrap.holder, typeof(Button)).GetComponent<Button>();
            scrap.collectButton = Child("collectButton", scrap.holder, typeof(Button)).GetComponent<Button>();
            // Finishing a scrap reaches the content controller's ScrapDone through this fresh
            // event, which again is created before its listener.
            scrap.OnScrapDoneEvent = new UnityEvent();
            scrap.OnScrapDoneEvent.AddListener(content.ScrapDone);
        }

        // A chest opening: SilverChestOpening is the one kind of ChestOpeningBase the scene holds.
        static ChestOpeningBase Opening(string name, GameObject parent)
        {
            SilverChestOpening opening = Child(name, parent, typeof(SilverChestOpening)).GetComponent<SilverChestOpening>();
            // holder comes first because both buttons and both ChestRewardItem objects, coinGo and
            // pechanium, are created as its children.
            opening.holder = Panel("holder", opening.gameObject);
            opening.openButton = Child("openButton", opening.holder, typeof(Button)).GetComponent<Button>();
            opening.collectButton = Child("collectButton", opening.holder, typeof(Button)).GetComponent<Button>();
            opening.coinGo = Child("coinGo", opening.holder, typeof(ChestRewardItem)).GetComponent<ChestRewardItem>();
            opening.pechanium = Child("pechanium", opening.holder, typeof(ChestRewardItem)).GetComponent<ChestRewardItem>();
            // Returned as ChestOpeningBase so the same result can go into any of ChestOpening's
            // four opening fields.
            return opening;
        }
    }
}
