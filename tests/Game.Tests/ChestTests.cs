// Chest slots, the winner chest, the chest timer and its videos, instant unlock, opening, the free
// time chest, the chest inventory and the daily quests, from home.
using System;
using System.IO;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Most tests start from HomeTests.Home. Tests that need a second start of the program keep the
    /// first Play outside a using block, because Restart disposes it and returns the new one.
    /// </summary>
    public class ChestTests
    {
        /// <summary>
        /// The property asks GameController on every read, so after Restart it gives the new run's
        /// DataManager, not the old one.
        /// </summary>
        static DataManager Data { get { return GameController.Controller().DataManager; } }
        /// <summary>
        /// Slots are found by name, so Slot(0) is the object chestSlotList0.
        /// </summary>
        static ChestSlotItem Slot(int i) { return Runner.Find("chestSlotList" + i).GetComponent<ChestSlotItem>(); }

        // A won match, as MatchEndController leaves it: the flag set, the data saved, then home; the popup's ok
        // puts the chest in a slot.
        static void WinAndTakeTheChest(Play play)
        {
            Data.GetMiscGameData.IsWonCurrentGame = true;
            Data.SaveData();
            GameController.Controller().GoToHomeScene();
            // The waits give the home scene time to show the won-chest popup, and the slot time to
            // change after ok is clicked.
            play.Do("wait 3", "click holderGo/okButton", "wait 1");
        }

        // A new start of the program on the same GAME_DATA: the process's timers start over from their file.
        static Play Restart(Play play)
        {
            play.Dispose();
            // centralTimer is a private static field, hence NonPublic | Static and a null target.
            // Clearing it makes the next run build its timers again rather than reuse this run's.
            typeof(CoreData.CentralTimer).GetField("centralTimer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The new Play reuses the old data folder, goes through the title's game button and
            // waits eight seconds to get home again.
            return new Play(play.DataFolder).Do("wait 3", "click newGameButton", "wait 8");
        }

        // Chests the player stored from earlier wins: three bronze and two silver.
        static void StoredChests()
        {
            // The chests go straight into ChestInventory without the UI. The inventory tests then
            // find bronze as item 0 and silver as item 1.
            for (int i = 0; i < 3; i++) Data.ChestInventory.AddChestToInventory(new BronzeChest());
            for (int i = 0; i < 2; i++) Data.ChestInventory.AddChestToInventory(new SilverChest());
        }

        static void SixVideos(Play play)
        {
            play.Do("click chestSlotList0/slotButton");
            // One video takes 600 seconds off, so six take 3600, which covers the whole hour of a
            // new bronze timer.
            for (int i = 0; i < 6; i++) play.Do("click vedioButton");
            play.Do("wait 1", "click popupWindow/closeButton");
        }

        [Fact]
        public void ChestSlotsAreRestoredOnTheNextStart()
        {
            Play play = HomeTests.Home();
            WinAndTakeTheChest(play);
            using (play = Restart(play))
            {
                // After the restart, slot 0 still unlocks with under an hour shown, and slot 1 is
                // still free.
                Assert.Equal(ChestSlotState.UNLOCKING, Slot(0).GetSlotState());
                Assert.Equal("chestSlotList0/timerText: 0h 59m", Runner.Show("chestSlotList0/timerText"));
                Assert.Equal(ChestSlotState.FREE, Slot(1).GetSlotState());
            }
        }

        [Fact]
        public void AWonMatchPutsItsChestInTheFirstFreeSlot()
        {
            using (Play play = HomeTests.Home())
            {
                Data.GetMiscGameData.IsWonCurrentGame = true;
                Data.SaveData();
                GameController.Controller().GoToHomeScene();
                // Five seconds give the popup time to show which chest was won.
                play.Do("wait 5");
                Assert.Equal("holderGo/chestName: Bronze Chest", Runner.Show("holderGo/chestName"));
                play.Do("click holderGo/okButton", "wait 1");
                Assert.Equal("holderGo: not active", Runner.Show("holderGo"));
                Assert.Equal(ChestSlotState.UNLOCKING, Slot(0).GetSlotState());
                Assert.False(Data.GetMiscGameData.IsWonCurrentGame);
                // Reloading the chest data checks what was written to the save, not only what the
                // screen shows.
                Data.LoadChestData();
                Assert.Equal(ChestType.BRONZE, Data.ChestSaveData.GetSavedChest()[0].chestBase.ChestType);
            }
        }

        [Fact]
        public void WhenAllSlotsAreBusyAWonChestShowsTheBusyPanel()
        {
            using (Play play = HomeTests.Home())
            {
                // Four wins fill four slots without the busy panel. The fifth shows it, and the
                // saved list stays at four chests.
                for (int i = 0; i < 4; i++) WinAndTakeTheChest(play);
                Assert.Equal("bsySlotPanel: not active", Runner.Show("bsySlotPanel"));
                WinAndTakeTheChest(play);
                Assert.Equal("bsySlotPanel: active", Runner.Show("bsySlotPanel"));
                Assert.Equal(4, Data.ChestSaveData.GetSavedChest().Count);
                play.Do("click bsySlotNotificationPopUpCloseButton");
                Assert.Equal("bsySlotPanel: not active", Runner.Show("bsySlotPanel"));
            }
        }

        [Fact]
        public void TheChestTimerCountsDownByTheClockAndVideosMakeItReady()
        {
            using (Play play = HomeTests.Home())
            {
                WinAndTakeTheChest(play);
                play.Do("click chestSlotList0/slotButton", "wait 10");
                Assert.Equal("popupWindow/timerText: 0h 59m", Runner.Show("popupWindow/timerText"));
                // The bounds leave at most five seconds off an hour, although eleven seconds of
                // waits follow the ok click. So the waits are not all taken off this timer.
                Assert.InRange(CoreData.CentralTimer.GetCentralTimer().GetSubscriber("ChestSlot0").GetRemainingTime(), 3595f, 3600f);
                for (int i = 0; i < 6; i++) play.Do("click vedioButton");
                play.Do("wait 1");
                Assert.Equal(ChestSlotState.READY, Slot(0).GetSlotState());
                Assert.Equal("chestSlotList0/timerText: Open", Runner.Show("chestSlotList0/timerText"));
            }
        }

        [Fact]
        public void AVideoTakesTenMinutesOffTheTimer()
        {
            using (Play play = HomeTests.Home())
            {
                WinAndTakeTheChest(play);
                // The slot's timer is found by its subscriber name, ChestSlot0.
                CoreData.ITimerSubscriber timer = CoreData.CentralTimer.GetCentralTimer().GetSubscriber("ChestSlot0");
                float before = timer.GetRemainingTime();
                play.Do("click chestSlotList0/slotButton", "click vedioButton");
                // The upper bound of 601 leaves a second of clock between the two reads.
                Assert.InRange(before - timer.GetRemainingTime(), 600f, 601f);
            }
        }

        [Fact]
        public void InstantUnlockIsForVipPlayersOnly()
        {
            using (Play play = HomeTests.Home())
            {
                WinAndTakeTheChest(play);
                // Without a registered player, instant unlock shows the restricted-access panel
                // and leaves the slot unlocking.
                play.Do("click chestSlotList0/slotButton", "click instantButton", "wait 4");
                Assert.Equal("accessRerstrictedPanel: active", Runner.Show("accessRerstrictedPanel"));
                Assert.Equal(ChestSlotState.UNLOCKING, Slot(0).GetSlotState());
            }
        }

        [Fact]
        public void AnUnpaidInstantUnlockIsRefusedAndAPaidOneMakesTheChestReady()
        {
            using (Play play = HomeTests.Home())
            {
                // Registering before the win makes vipState PRO, so instant unlock goes to billing
                // rather than to the restricted panel.
                Data.GamePlayer.IsRegistered = true;
                WinAndTakeTheChest(play);
                Assert.Equal(VIPState.PRO, GameController.Controller().vipState);
                play.Do("click chestSlotList0/slotButton", "click instantButton", "wait 5");
                Assert.Contains("Toast: Transaction Failed!", play.Log());
                Assert.Equal(ChestSlotState.UNLOCKING, Slot(0).GetSlotState());

                // The popup is still open after the failed charge, so instantButton is clicked
                // again without reopening the slot. With charges made to succeed, the chest is
                // ready.
                Carrier.CarrierBilling.ChargesSucceed = true;
                play.Do("click instantButton", "wait 1");
                Assert.Equal(ChestSlotState.READY, Slot(0).GetSlotState());
            }
        }

        [Fact]
        public void OpeningAReadyChestAddsItsCoinsAndVPAndFreesTheSlot()
        {
            using (Play play = HomeTests.Home())
            {
                WinAndTakeTheChest(play);
                SixVideos(play);
                Inventory inventory = Data.GamePlayer.Inventroy;
                int coins = inventory.Coin, vp = inventory.Pechanium;
                play.Do("click chestSlotList0/slotButton", "wait 1");
                // Runner.Show gives "path: value", so for "coinGo/amountText: 600", Split(' ')[1]
                // is "600".
                int coinReward = int.Parse(Runner.Show("coinGo/amountText").Split(' ')[1]);
                int vpReward = int.Parse(Runner.Show("pechanium/amountText").Split(' ')[1]);
                play.Do("click holder/openButton", "click holder/collectButton", "wait 2");
                // A bronze chest's coin reward lies between 500 and 749. Coins and VP must each
                // grow by exactly the amounts shown, and the slot and the saved chest list are
                // emptied.
                Assert.InRange(coinReward, 500, 749);
                Assert.Equal(coins + coinReward, inventory.Coin);
                Assert.Equal(vp + vpReward, inventory.Pechanium);
                Assert.Equal(ChestSlotState.FREE, Slot(0).GetSlotState());
                Data.LoadChestData();
                Assert.Empty(Data.ChestSaveData.GetSavedChest());
            }
        }

        [Fact]
        public void TheFreeTimeChestOpensASilverChest()
        {
            using (Play play = HomeTests.Home())
            {
                int coins = Data.GamePlayer.Inventroy.Coin;
                // The time chest needs no slot; it opens a silver chest at once.
                play.Do("click timeChestButton", "wait 1");
                Assert.Equal("silverChestOpening/holder: active", Runner.Show("silverChestOpening/holder"));
                int coinReward = int.Parse(Runner.Show("coinGo/amountText").Split(' ')[1]);
                play.Do("click holder/openButton", "click holder/collectButton", "wait 2");
                Assert.Equal(coins + coinReward, Data.GamePlayer.Inventroy.Coin);
                // Only the log after "Chest opening done" is searched, so the home scene must be
                // loaded again after the opening ends.
                Assert.Contains("Scene loaded: HomeScene", play.Log().Substring(play.Log().IndexOf("Chest opening done")));
            }
        }

        [Fact]
        public void TheInventoryStoresMovesAndScrapsChests()
        {
            using (Play play = HomeTests.Home())
            {
                // The inventory starts empty, so item 0 is bronze and item 1 is silver once
                // StoredChests has run.
                Assert.Equal(0, Data.ChestInventory.CurrentWeight);
                StoredChests();
                play.Do("click chestInventoryButton", "wait 1", "click inventoryChestItemList0/button", "wait 1");
                Assert.Equal("inventoryContentController/chestName: Bronze Chest", Runner.Show("inventoryContentController/chestName"));
                Assert.Equal("percentageItemList2/imageList0: active", Runner.Show("percentageItemList2/imageList0"));
                // The open button is clicked twice before the chest moves into slot 0. The three
                // bronze then drop to two, and slot 1 stays free.
                play.Do("click inventoryContentController/openButton", "click inventoryContentController/openButton", "wait 3");
                Assert.Equal(ChestSlotState.UNLOCKING, Slot(0).GetSlotState());
                Assert.Equal(ChestSlotState.FREE, Slot(1).GetSlotState());
                Assert.Equal("inventoryChestItemList0/chestNumber: x2", Runner.Show("inventoryChestItemList0/chestNumber"));

                // Scrapping one of the two silver chests leaves one.
                play.Do("click inventoryChestItemList1/button", "wait 1", "click inventoryContentController/scrapButton",
                    "click holder/scrapButton", "wait 1", "click holder/collectButton");
                Assert.Equal("inventoryChestItemList1/chestNumber: x1", Runner.Show("inventoryChestItemList1/chestNumber"));
                play.Do("click HUD/backButton", "wait 2");
                Assert.Equal("upperHolder: not active", Runner.Show("upperHolder"));

                // With a won chest pending, the store button puts it into the inventory. Bronze
                // goes back from two to three, and the reload confirms that three were saved.
                Data.GetMiscGameData.IsWonCurrentGame = true;
                play.Do("click chestInventoryButton", "wait 2", "click storeButton", "click storeButton", "wait 3");
                Assert.Equal("inventoryChestItemList0/chestNumber: x3", Runner.Show("inventoryChestItemList0/chestNumber"));
                Data.LoadChestInventory();
                Assert.Equal(3, Data.ChestInventory.GetBronzeChestList().Count);
            }
        }

        [Fact]
        public void AMovedAndAScrappedChestStayOutOfTheInventoryAfterARestart()
        {
            Play play = HomeTests.Home();
            StoredChests();
            // The same move and scrap as above, followed by a restart. The counts of two bronze
            // and one silver must come back from the save.
            play.Do("click chestInventoryButton", "wait 1", "click inventoryChestItemList0/button", "wait 1", "click inventoryContentController/openButton", "wait 3",
                "click inventoryChestItemList1/button", "wait 1", "click inventoryContentController/scrapButton", "click holder/scrapButton", "wait 1", "click holder/collectButton");
            using (play = Restart(play))
            {
                Assert.Equal(ChestSlotState.UNLOCKING, Slot(0).GetSlotState());
                play.Do("click chestInventoryButton", "wait 1");
                Assert.Equal("inventoryChestItemList0/chestNumber: x2", Runner.Show("inventoryChestItemList0/chestNumber"));
                Assert.Equal("inventoryChestItemList1/chestNumber: x1", Runner.Show("inventoryChestItemList1/chestNumber"));
            }
        }

        [Fact]
        public void DailyQuestsAreRolledOnANewDayAndCountsAreKeptAcrossASave()
        {
            Play play = HomeTests.Home();
            Assert.Equal(3, Data.QuestCollection.DailyQuests.Count);
            // One quick-match event is recorded, and its count of 1 must come back after the
            // restart.
            Data.EventManager.EventCompleted(CoreData.Event.PLAY_QUICK_MATCH, 1);
            play.Do("click playButton", "wait 2");
            play = Restart(play);
            Assert.Equal(1, Data.EventManager.GetEventCount(CoreData.Event.PLAY_QUICK_MATCH));

            // The saved quests are yesterday's when the next start comes on a new day.
            typeof(QuestCollection).GetField("questDay", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Data.QuestCollection, DateTime.Today.AddDays(-1));
            Data.SaveData();
            using (play = Restart(play))
            {
                // The new start rolls today's three quests again and resets the quick-match count
                // to zero.
                Assert.Equal(DateTime.Today, Data.QuestCollection.QuestDay);
                Assert.Equal(3, Data.QuestCollection.DailyQuests.Count);
                Assert.Equal(0, Data.EventManager.GetEventCount(CoreData.Event.PLAY_QUICK_MATCH));
            }
        }
    }
}
