// Player creation, home entry and tabs, the daily login reward.
using System.IO;
using Player;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// Receives per-test output; the creation test writes play.Log() here so the scripted run
        /// appears with the test result.
        /// </summary>
        readonly ITestOutputHelper output;
        public HomeTests(ITestOutputHelper output) { this.output = output; }

        // A first start typed as a new user would, up to the created player.
        internal static Play CreatePlayer()
        {
            Play play = new Play();
            // Steps run in order, and each wait gives a scene time to load before the next click.
            // The caller continues the returned Play and must dispose it, as the tests do with
            // using.
            play.Do("wait 1", "click agreeButton", "wait 1", "click fbButton", "wait 3", "click newGameButton", "wait 5");
            return play;
        }

        [Fact]
        public void CreatingAPlayerSavesItAndStartsTheTutorial()
        {
            using (Play play = CreatePlayer())
            {
                // The asserts below check these picks: item2 under buttonSkin is expected as
                // skin2, item1 under buttonHair as hairGirl2, and the female and right-arrow steps
                // as AvatarIndex 7.
                play.Do("click buttonFemale", "wait 4", "click buttonPlayerRight", "wait 4", "click buttonSkin", "click item2", "click buttonHair", "click item1", "click buttonContinue", "wait 1");
                output.WriteLine(play.Log());
                Assert.Equal("FieldSetUpTutorial", play.Scene);
                GamePlayer player = GameController.Controller().DataManager.GamePlayer;
                Assert.Equal(7, player.AvatarIndex);
                Assert.Equal(SlotItemName.hairGirl2, player.PlayerEquipedSetup.head);
                Assert.Equal(SlotItemName.skin2, player.PlayerEquipedSetup.skinColor);
                Assert.Equal(SlotItemName.tops00, player.PlayerEquipedSetup.shirt);
                // The save is checked in two places: the file in the run's data folder, and the
                // gamePlayerSave event key found in the joined JSON of every request sent to
                // GSServer.
                Assert.True(File.Exists(Path.Combine(play.DataFolder, "gamePlayer.dat")));
                Assert.Contains("\"eventKey\":\"gamePlayerSave\"", string.Join("", GameSparks.Core.GSServer.Sent.ConvertAll(r => r.JSON)));
            }
        }

        // The created player's home: a first start creates the player, a second start goes home through the title.
        internal static Play Home()
        {
            string folder;
            // The first run is disposed before the second starts. Only its DataFolder carries
            // over, so the second Play starts from the player saved there.
            using (Play first = CreatePlayer()) { first.Do("click buttonContinue", "wait 1"); folder = first.DataFolder; }
            Play play = new Play(folder);
            // Unlike CreatePlayer, the second start has no agree or fb clicks. It goes from the
            // title straight to newGameButton.
            play.Do("wait 3", "click newGameButton", "wait 5");
            return play;
        }

        [Fact]
        public void HomeShowsTheSavedPlayerAndTheDailyReward()
        {
            using (Play play = Home())
            {
                Assert.Equal("HomeScene", play.Scene);
                Assert.Equal(VIPState.NORMAL, GameController.Controller().vipState);
                // Runner.Show returns "name: value" text, so each assert compares the whole
                // string.
                Assert.Equal("trophiNumber: 0", Runner.Show("trophiNumber"));
                Assert.Equal("rewardPanel: active", Runner.Show("rewardPanel"));
                Assert.Equal("itemList0/dayText: Day 1", Runner.Show("itemList0/dayText"));
            }
        }

        [Fact]
        public void TheDailyRewardWithItsAdBonusIsCollectedOnceADay()
        {
            using (Play play = Home())
            {
                Inventory inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
                // The values are read before collecting, so the asserts below can check what
                // changed.
                int coins = inventory.Coin, energy = inventory.Energy, vp = inventory.Pechanium;
                // videoButton is clicked before collectButton so the ad bonus counts. Coins should
                // rise by 1500. Energy rises by 50 but is capped at 50, so a start of 20 ends at
                // 50. Pechanium stays the same.
                play.Do("click videoButton", "click itemList0/collectButton", "wait 4");
                Assert.Equal(coins + 1500, inventory.Coin);
                Assert.Equal(System.Math.Min(50, energy + 50), inventory.Energy);
                Assert.Equal(vp, inventory.Pechanium);
                Assert.Equal("rewardPanel: not active", Runner.Show("rewardPanel"));
                Assert.Equal("itemList0: not active", Runner.Show("itemList0"));
                // The stored collection date is today, which is why the panel stays hidden when
                // home is entered again below.
                Assert.Equal(System.DateTime.Today, GameController.Controller().DataManager.DailyReward.LastCollectionDate);

                GameController.Controller().GoToHomeScene();
                play.Do("wait 5");
                Assert.Equal("rewardPanel: not active", Runner.Show("rewardPanel"));
            }
        }

        [Fact]
        public void AtHomeTheVpShopAndTheHudBackButtonWaitForTheButtonsThatOpenThem()
        {
            using (Play play = Home())
            {
                Assert.Equal("velrolorShopController/holder: not active", Runner.Show("velrolorShopController/holder"));
                Assert.Equal("HUD/backButton: not active", Runner.Show("HUD/backButton"));
                play.Do("click shopButton", "wait 3");
                Assert.Equal("HUD/backButton: active", Runner.Show("HUD/backButton"));
                // Closed by the HUD's back button, the shop no longer takes the phone's back key.
                play.Do("click HUD/backButton", "wait 3", "key Escape");
                Assert.Contains("Toast: Press Back Again to quit Application.", play.Log());
                // leagueButton opens the VP shop holder, which was hidden at home. Unlike
                // shopButton, it leaves the HUD back button hidden.
                play.Do("click leagueButton", "wait 1");
                Assert.Equal("HUD/backButton: not active", Runner.Show("HUD/backButton"));
                Assert.Equal("velrolorShopController/holder: active", Runner.Show("velrolorShopController/holder"));
            }
        }
    }
}
