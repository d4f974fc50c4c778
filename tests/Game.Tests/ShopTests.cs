// The home shop's packs, the cosmetics shop, the fragment shop and the HUD shop.
using System;
using System.Linq;
using Carrier;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Player reads the GamePlayer from GameController on every use, so after a restart it
        /// gives the player the new Play has loaded.
        /// </summary>
        static GamePlayer Player { get { return GameController.Controller().DataManager.GamePlayer; } }

        // The carrier stand-in's test call subscribes the player; home, entered again, reads it.
        static void Elite(Play play)
        {
            // Subscribed is set before home is entered again. The five-second wait lets home read
            // it, after which vipState is ELITE.
            CarrierBilling.Subscribed = true;
            GameController.Controller().GoToHomeScene();
            play.Do("wait 5");
            Assert.Equal(VIPState.ELITE, GameController.Controller().vipState);
        }

        [Fact]
        public void AnEliteBuysACoinPackForVelrolorPointsAndItIsSaved()
        {
            using (Play play = HomeTests.Home())
            {
                Elite(play);
                // Coins and Pechanium are read after Elite, so they already include anything home
                // changed.
                int coins = Player.Inventroy.Coin, vp = Player.Inventroy.Pechanium;
                play.Do("click shopButton", "wait 3", "click shopHomeGO/coinButton", "wait 2");
                // Coin item 1 costs 20 Pechanium. Buying it adds 2500 coins and takes those 20.
                Assert.Equal("coinItemList1/velrolorPriceText: 20", Runner.Show("coinItemList1/velrolorPriceText"));
                play.Do("click coinItemList1/rpButton", "click confirmButton", "wait 2");
                Assert.Equal(coins + 2500, Player.Inventroy.Coin);
                Assert.Equal(vp - 20, Player.Inventroy.Pechanium);

                // The HUD reads the saved player back when home loads.
                GameController.Controller().GoToHomeScene();
                // After home reloads, Inventroy.Coin and the playerCoins label both show the
                // bought coins.
                play.Do("wait 3");
                Assert.Equal(coins + 2500, Player.Inventroy.Coin);
                Assert.Equal("playerCoins: " + (coins + 2500), Runner.Show("playerCoins"));
            }
        }

        [Fact]
        public void ANormalPlayerIsRefusedThePacksKeptForVipPlayers()
        {
            using (Play play = HomeTests.Home())
            {
                int coins = Player.Inventroy.Coin, vp = Player.Inventroy.Pechanium;
                play.Do("click shopButton", "wait 3", "click shopHomeGO/coinButton", "wait 2");
                // The normal player tries each button in turn. HUD/backButton leaves the coin list
                // so that the next two buttons are on the home shop. Every other button opens
                // accessRerstrictedPanel, and CancelButton closes it before the next try.
                foreach (string button in new[] { "coinItemList0/rpButton", "coinItemList0/takaButton", "HUD/backButton", "velrolorPointButton", "platinumChestButton" })
                {
                    play.Do("click " + button, "wait 1");
                    if (button == "HUD/backButton") continue;
                    Assert.Equal("accessRerstrictedPanel: active", Runner.Show("accessRerstrictedPanel"));
                    play.Do("click CancelButton");
                }
                // After the loop no confirm panel, Pechanium holder or pop-up is left open, and
                // neither currency has changed.
                Assert.Equal("confirmPanel: not active", Runner.Show("confirmPanel"));
                Assert.Equal("pechaBuyHolder: not active", Runner.Show("pechaBuyHolder"));
                Assert.Equal("popUpGO: not active", Runner.Show("popUpGO"));
                Assert.Equal(coins, Player.Inventroy.Coin);
                Assert.Equal(vp, Player.Inventroy.Pechanium);
            }
        }

        [Fact]
        public void PurchasesForTakaGoThroughOnlyWhenTheCarrierCharges()
        {
            using (Play play = HomeTests.Home())
            {
                Elite(play);
                int coins = Player.Inventroy.Coin, vp = Player.Inventroy.Pechanium;
                // With ChargesSucceed still false, three purchases are tried for taka: Pechanium
                // item 0, the platinum chest and coin item 0.
                play.Do("click shopButton", "wait 3", "click velrolorPointButton", "wait 2", "click pechaItemList0/button", "click confirmButton", "wait 6");
                play.Do("click HUD/backButton", "wait 3", "click platinumChestButton", "click popUpGO/buyButton", "wait 9");
                Assert.Equal("popUpGO: active", Runner.Show("popUpGO"));
                play.Do("click closePopup", "wait 1", "click shopHomeGO/coinButton", "wait 2", "click coinItemList0/takaButton", "click confirmButton", "wait 6");
                // Splitting the log on the message gives one more part than there are occurrences,
                // so 3 means the refusal was logged three times, once per purchase.
                Assert.Equal(3, play.Log().Split("Charging not possbile").Length - 1);
                Assert.Equal(coins, Player.Inventroy.Coin);
                Assert.Equal(vp, Player.Inventroy.Pechanium);

                // With charging turned on, the same coin item 0 goes through and adds 1000 coins.
                CarrierBilling.ChargesSucceed = true;
                play.Do("click coinItemList0/takaButton", "click confirmButton", "wait 3");
                Assert.Equal(coins + 1000, Player.Inventroy.Coin);
                Assert.Contains("Toast: Purchase Successful!", play.Log());
            }
        }

        [Fact]
        public void TheCosmeticsShopBuysEquipsAndResetsAndTheChoiceIsKept()
        {
            string folder;
            using (Play play = HomeTests.Home())
            {
                folder = play.DataFolder;
                // Head item 1 is hairBoy2, priced at 1000. The model wears it as soon as it is
                // picked, before it is bought.
                play.Do("click shopButton", "wait 3", "click customizeButton", "wait 3", "click headCategory", "click item1");
                Assert.Equal("GameShop", play.Scene);
                Assert.Equal("price: 1000", Runner.Show("price"));
                Assert.Equal("hairBoy2", Hair());
                play.Do("click buyButton", "wait 2");
                // The balance of 14000 after the 1000 price means the fresh player started with
                // 15000 coins.
                Assert.Equal(14000, Player.Inventroy.Coin);
                Assert.Equal(SlotItemName.hairBoy2, Player.PlayerEquipedSetup.head);

                // Picking item 0 opens no buy panel, and its button reads EQUIP.
                play.Do("click item0");
                Assert.Equal("buyPanel: not active", Runner.Show("buyPanel"));
                Assert.Equal("equipButton/label: EQUIP", Runner.Show("equipButton/label"));
                // Item 2 only dresses the model in hairBoy3, and resetAllButton brings the model
                // back to hairBoy1.
                play.Do("click equipButton", "wait 2", "click item2");
                Assert.Equal("hairBoy3", Hair());
                play.Do("click resetAllButton");
                Assert.Equal("hairBoy1", Hair());
                play.Do("click HUD/backButton", "wait 3");
                Assert.Equal("HomeScene", play.Scene);
            }
            // A new Play on the same folder starts the program again and reads the saved data
            // after newGameButton.
            using (Play play = new Play(folder))
            {
                play.Do("wait 3", "click newGameButton", "wait 5");
                Assert.Equal(14000, Player.Inventroy.Coin);
                Assert.Contains(SlotItemName.hairBoy2, Player.ItemBoughtList);
                // The bought hairBoy2 stays in ItemBoughtList. The saved head is hairBoy1, the one
                // equipped from item 0, and not the previewed hairBoy3.
                Assert.Equal(SlotItemName.hairBoy1, Player.PlayerEquipedSetup.head);
            }
        }

        [Fact]
        public void AfterABuyAndAnEquipQuitInsideTheCosmeticsShopTheNextStartGoesHome()
        {
            string folder;
            using (Play play = HomeTests.Home())
            {
                folder = play.DataFolder;
                // The Play ends while still in GameShop, without going back home.
                play.Do("click shopButton", "wait 3", "click customizeButton", "wait 3", "click headCategory", "click item1", "click buyButton", "wait 2", "click item0", "click equipButton", "wait 2");
                Assert.Equal("GameShop", play.Scene);
            }
            using (Play play = new Play(folder))
            {
                play.Do("wait 3", "click newGameButton", "wait 5");
                // The next start on that folder still reaches HomeScene.
                Assert.Equal("HomeScene", play.Scene);
            }
        }

        // The hair style the shop's model wears.
        static string Hair()
        {
            // The last child of hair_helmet on the shop's model is taken as the style it wears,
            // and that child's name is returned.
            Transform hair = UnityEngine.Object.FindObjectOfType<ShopController>().CurrentCustomPlayer.hair_helmet.transform;
            return hair.GetChild(hair.childCount - 1).name;
        }

        [Fact]
        public void CosmeticsNeedEnoughCoinsAndPremiumOutfitsAnElitePlayer()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click shopButton", "wait 3", "click customizeButton", "wait 3");
                // The coin balance is set directly to 999, which is too few for shirt item 1, so
                // that buy ends in the not-enough toast.
                Player.Inventroy.Coin = 999;
                play.Do("click shirtCategory", "click item1", "click buyButton", "wait 1");
                Assert.Contains("Toast: Not enough resources", play.Log());
                Assert.DoesNotContain(SlotItemName.shirt01, Player.ItemBoughtList);

                play.Do("click armourCategory", "click item0");
                // Armour item 0 costs 100, and for a normal player buying it opens
                // accessRerstrictedPanel instead of buying batmanHelmet.
                Assert.Equal("price: 100", Runner.Show("price"));
                play.Do("click buyButton", "wait 1");
                Assert.Equal("accessRerstrictedPanel: active", Runner.Show("accessRerstrictedPanel"));
                Assert.DoesNotContain(SlotItemName.batmanHelmet, Player.ItemBoughtList);

                play.Do("click CancelButton", "click HUD/backButton", "wait 3");
                // Once the player is elite, the same item is bought for 100 Pechanium and the coin
                // balance does not change.
                Elite(play);
                int coins = Player.Inventroy.Coin, vp = Player.Inventroy.Pechanium;
                play.Do("click shopButton", "wait 3", "click customizeButton", "wait 3", "click armourCategory", "click item0", "click buyButton", "wait 1");
                Assert.Contains(SlotItemName.batmanHelmet, Player.ItemBoughtList);
                Assert.Equal(vp - 100, Player.Inventroy.Pechanium);
                Assert.Equal(coins, Player.Inventroy.Coin);
            }
        }

        [Fact]
        public void TheFragmentShopGrantsNothingForAnItemAndAPackGivesItsFragmentsForVelrolorPoints()
        {
            string folder;
            int vp;
            int[] fragments;
            using (Play play = HomeTests.Home())
            {
                folder = play.DataFolder;
                vp = Player.Inventroy.Pechanium;
                // The fragment counts are taken before any purchase and compared after the restart
                // below.
                fragments = Fragments();
                // Fragment item 0 logs "buy done". The totals checked after the restart grow only
                // by the pack's 1000, so that buy added nothing.
                play.Do("click shopButton", "wait 3", "click fragmentButton", "wait 2", "click fragmentItemList0/button", "click confirmButton");
                Assert.Contains("Fragment buy done   Footware Frag", play.Log());
                play.Do("click fragPacksButton", "wait 2");
                Assert.Equal("fragmentPackItemList3/itemValue: 1000 Frags", Runner.Show("fragmentPackItemList3/itemValue"));
                play.Do("click fragmentPackItemList3/button", "click buy", "wait 3");
                Assert.Equal("popUpPanel: not active", Runner.Show("popUpPanel"));
                // Pack 3 gives 1000 fragments for 8 Pechanium, and the restart below shows the
                // same balance.
                Assert.Equal("playerPechanium: " + (vp - 8), Runner.Show("playerPechanium"));
            }
            using (Play play = new Play(folder))
            {
                play.Do("wait 3", "click newGameButton", "wait 5");
                Assert.Equal("playerPechanium: " + (vp - 8), Runner.Show("playerPechanium"));
                // The total grows by exactly the pack's 1000 fragments, and no single kind goes
                // down.
                Assert.Equal(fragments.Sum() + 1000, Fragments().Sum());
                Assert.All(Fragments().Zip(fragments), kind => Assert.True(kind.First >= kind.Second));
            }
        }

        static int[] Fragments()
        {
            // Enum.GetValues gives the same order on each call, so the two arrays zip kind by
            // kind.
            return Enum.GetValues(typeof(FragmentType)).Cast<FragmentType>().Select(Player.FragmentCurrencyData.GetSpecificFragValue).ToArray();
        }

        [Fact]
        public void TheHudShopsCoinPopUpGrantsNothingAndItsVelrolorShopCloses()
        {
            using (Play play = HomeTests.Home())
            {
                int coins = Player.Inventroy.Coin;
                // Coin item 2 is the 6000 coin pack. Its pop-up's buy adds nothing, as the
                // unchanged balance at the end shows.
                play.Do("click coinButton", "wait 2", "click coinItemList2/buyButton");
                Assert.Equal("coinBuyPopUp/itemValue: Buy 6000 coins", Runner.Show("coinBuyPopUp/itemValue"));
                // After going back, pechaButton on the HUD opens the Pechanium holder, and going
                // back again closes the shop background.
                play.Do("click popUpGO/buyButton", "click HUD/backButton", "wait 2", "click pechaButton", "wait 1");
                Assert.Equal("pechaBuyHolder: active", Runner.Show("pechaBuyHolder"));
                play.Do("click HUD/backButton", "wait 1");
                Assert.Equal("shopBackground: not active", Runner.Show("shopBackground"));
                Assert.Equal(coins, Player.Inventroy.Coin);
            }
        }
    }
}
