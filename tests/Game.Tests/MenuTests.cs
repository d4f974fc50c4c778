// The home tabs, the subscription scene, user info, the main menu and the sound settings.
using Carrier;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test opens a Play through HomeTests.Home and reads the screen through Runner.Show,
    /// which answers the object's name followed by "active", "not active" or its label's text; the
    /// using block disposes the Play, which unhooks its log.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void HomeTabsOpenTheirPanelsAndPlayGoesToTheMainMenu()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click settings", "wait 1");
                Assert.Equal("settingsPanel: active", Runner.Show("settingsPanel"));
                play.Do("click profileWindowButton");
                Assert.Equal("playerStateController/holder: active", Runner.Show("playerStateController/holder"));
                // closeButton is clicked before playButton. The two seconds of waiting let
                // MainMenu finish loading before play.Scene is read.
                play.Do("click closeButton", "click playButton", "wait 2");
                Assert.Equal("MainMenu", play.Scene);
            }
        }

        [Fact]
        public void SoundSettingsAreKept()
        {
            using (Play play = HomeTests.Home())
            {
                // Each button flips its setting once. Each PlayerPrefs read below passes the
                // opposite of the expected value as its default, so a key that was never written
                // fails the check instead of passing on the default.
                play.Do("click settings", "wait 1", "click musicButton", "click soundButton");
                Assert.Equal("musicText: Music Off", Runner.Show("musicText"));
                Assert.Equal(0, PlayerPrefs.GetInt("music", 1));
                Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
                // A second click turns music back on, which shows the button toggles rather than
                // only switching off.
                play.Do("click musicButton");
                Assert.Equal(1, PlayerPrefs.GetInt("music", 0));
            }
        }

        [Fact]
        public void UserInfoShowsThePlayerAndGoesBackHome()
        {
            using (Play play = HomeTests.Home())
            {
                // User info is reached through the profile window, and the wait lets UserInfoScene
                // load before it is checked.
                play.Do("click profileWindowButton", "click userInfoButton", "wait 1");
                Assert.Equal("UserInfoScene", play.Scene);
                int coins = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin;
                // A player who has not subscribed is labelled NORMAL.
                Assert.Equal("vipStatusText: (NORMAL)", Runner.Show("vipStatusText"));
                play.Do("click backButton", "wait 1");
                Assert.Equal("HomeScene", play.Scene);
            }
        }

        [Fact]
        public void MainMenuSendsPvPToTheMapAndQuickPlayToTheSinglePlayerField()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click playButton", "wait 2");
                // On the main menu the tournament button is present but not interactable.
                Assert.False(Runner.Find("tournamentHome").GetComponent<UnityEngine.UI.Button>().interactable);
                play.Do("click pVpButton", "wait 1");
                Assert.Equal("BangladeshMapSelection", play.Scene);
                // Choosing PvP both loads the map selection and sets IsPVP on the shared
                // GameController.
                Assert.True(GameController.Controller().IsPVP);
            }
            // A second Play starts again from home, because the first one has already left the
            // main menu for the map selection.
            using (Play play = HomeTests.Home())
            {
                play.Do("click playButton", "wait 2", "click akhoniKhelun", "wait 1");
                Assert.Equal("FieldSetUpSinglePlayer", play.Scene);
                // Quick play selects MIRPUR as the current location before the field loads.
                Assert.Equal("MIRPUR", GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation);
            }
        }

        [Fact]
        public void SubscriptionIsRefusedWhileTheCarrierIsUnpaid()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click inventoryButton", "wait 4");
                Assert.Equal("SubscriptionScene", play.Scene);
                Assert.Equal("normalUser/selectedImage: active", Runner.Show("normalUser/selectedImage"));

                // This number is answered with invalidNumber, while the number entered next
                // reaches the OTP step.
                play.Do("click proUser/registerButton", "type inputNumberTextField 8801712345678", "click enterButton", "wait 1");
                Assert.Equal("invalidNumber: active", Runner.Show("invalidNumber"));

                play.Do("wait 1", "click proUser/registerButton", "type inputNumberTextField 8801612345678", "click enterButton", "wait 6");
                Assert.Equal("enterOTPText: active", Runner.Show("enterOTPText"));
                // Play leaves ValidOtp null. After 1234 is typed, enterButton stays not
                // interactable and the player stays unregistered.
                play.Do("type inputNumberTextField 1234");
                Assert.False(Runner.Find("enterButton").GetComponent<UnityEngine.UI.Button>().interactable);
                Assert.False(GameController.Controller().DataManager.GamePlayer.IsRegistered);

                // Play starts with ChargesSucceed false, so the elite subscription ends in the
                // failure toast and vipState stays NORMAL.
                play.Do("click eliteUser/subscribeButton", "click numberVerifyGO/subscribeButton", "wait 9");
                Assert.Contains("Toast: Process Failed! Please Try again.", play.Log());
                Assert.Equal(VIPState.NORMAL, GameController.Controller().vipState);

                play.Do("click SubscriptionSceneController/closeButton", "wait 1");
                Assert.Equal("HomeScene", play.Scene);
            }
        }

        [Fact]
        public void SubscribingGoesThroughOnlyWhenTheCarrierCharges()
        {
            using (Play play = HomeTests.Home())
            {
                // ChargesSucceed is set before any click. The same path as in the refused case
                // then ends with vipState at ELITE.
                CarrierBilling.ChargesSucceed = true;
                play.Do("click inventoryButton", "wait 4", "click eliteUser/subscribeButton", "click numberVerifyGO/subscribeButton", "wait 4");
                Assert.Equal(VIPState.ELITE, GameController.Controller().vipState);
            }
        }

        [Fact]
        public void TheHudOpensTheShopAndTheFriendListAndBackClosesThem()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click coinButton", "wait 1");
                Assert.Equal("coinBuyHolder: active", Runner.Show("coinBuyHolder"));
                // The first coin item's label is compared with the first pack's ItemAmount from
                // ShopDataFactory, so the expected text follows the shop data rather than a fixed
                // number.
                Assert.Equal("coinItemList0/itemValue: " + GameController.Controller().DataManager.ShopDataFactory.GetCoinPackList()[0].ItemAmount,
                    Runner.Show("coinItemList0/itemValue"));
                // HUD/backButton closes both the coin holder and the shop background behind it.
                play.Do("click HUD/backButton", "wait 2");
                Assert.Equal("coinBuyHolder: not active", Runner.Show("coinBuyHolder"));
                Assert.Equal("shopBackground: not active", Runner.Show("shopBackground"));
                play.Do("click friendButton", "wait 1");
                Assert.Equal("friendListController/holder: active", Runner.Show("friendListController/holder"));
            }
        }
    }
}
