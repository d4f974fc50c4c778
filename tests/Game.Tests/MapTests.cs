// The map, arena unlocking, the Dhaka division, matchmaking against a bot, cancelling, the toss and the
// loading scene.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// MatchMaking and Sylhet build on HomeTests.Home, and each test checks one map step through
    /// panels, scenes, inventory and the logged events.
    /// </summary>
    public class MapTests
    {
        // From home to the matchmaking scene of a Dhaka division area.
        internal static Play MatchMaking()
        {
            Play play = HomeTests.Home();
            // Play, PvP, the Dhaka city and its MIRPUR area: the same location FieldTests sets
            // directly for its bot match.
            play.Do("click playButton", "wait 2", "click pVpButton", "wait 2", "click dhakaCityButton", "click dhakaCityEnterButton", "wait 2",
                "click MIRPUR/areaButton", "click dhakaCityEnterButton", "wait 3");
            return play;
        }

        // From home to Sylhet's paper on the world map.
        static Play Sylhet()
        {
            Play play = HomeTests.Home();
            // Picking Sylhet's zone first is what activates bangladeshShadow's enter button, as
            // the zone test below checks.
            play.Do("click playButton", "wait 2", "click pVpButton", "wait 2", "click shyletZone/zoneButton", "click bangladeshShadow/enterButton", "wait 2");
            return play;
        }

        [Fact]
        public void AnArenaBoughtWithCoinsStaysUnlockedAndIsEnteredOnTheNextStart()
        {
            string folder;
            using (Play play = Sylhet())
            {
                Assert.Equal("shyletZonePaper: active", Runner.Show("shyletZonePaper"));
                Assert.Equal("countryHolder: not active", Runner.Show("countryHolder"));
                Inventory inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
                int coins = inventory.Coin;
                play.Do("click amjadClock/areaButton");
                // With no stages bought yet the cost is the base 10000; the cost test below traces
                // the rise.
                Assert.Equal("stageCost: 10000", Runner.Show("stageCost"));
                play.Do("click BuyButton");
                Assert.Equal(coins - 10000, inventory.Coin);
                Assert.Equal("amjadClock/lockIcon: not active", Runner.Show("amjadClock/lockIcon"));
                // Only the folder outlives this Play; the second start below reads the purchase
                // back from it.
                folder = play.DataFolder;
            }
            using (Play play = new Play(folder))
            {
                play.Do("wait 3", "click newGameButton", "wait 5", "click playButton", "wait 2", "click pVpButton", "wait 2",
                    "click shyletZone/zoneButton", "click bangladeshShadow/enterButton", "wait 2", "click amjadClock/areaButton");
                // The area click shows no buy panel now, since the arena was saved as unlocked.
                Assert.Equal("buyPanel: not active", Runner.Show("buyPanel"));
                play.Do("click shyletShadow/enterButton", "wait 1");
                Assert.Equal("MatchMaking", play.Scene);
                // The scene shows the arena's display name, while the location key checked
                // elsewhere is AMJAD CLOCK.
                Assert.Equal("arenaName: Amjad Clock Tower", Runner.Show("arenaName"));
            }
        }

        [Fact]
        public void AZoneIsEnteredUnderItsSpotlightAndBackFromItsAreaShowsTheCountryMap()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click playButton", "wait 2", "click pVpButton", "wait 2");
                // The country's enter button stays hidden until a zone is picked.
                Assert.Equal("bangladeshShadow/enterButton: not active", Runner.Show("bangladeshShadow/enterButton"));
                play.Do("click shyletZone/zoneButton");
                Assert.Equal("bangladeshShadow/enterButton: active", Runner.Show("bangladeshShadow/enterButton"));
                play.Do("click bangladeshShadow/enterButton", "wait 2");
                Assert.Equal("bangladeshShadow/spotLightHolder: not active", Runner.Show("bangladeshShadow/spotLightHolder"));
                // Entering the zone must log no exception.
                Assert.DoesNotContain("Exception", play.Log());
                // Back from the area view loads the country map scene with its holder shown.
                play.Do("wait 1", "click HUD/backButton", "wait 2");
                Assert.Equal("BangladeshMapSelection", play.Scene);
                Assert.Equal("bangladeshMapSelection/countryHolder: active", Runner.Show("bangladeshMapSelection/countryHolder"));
            }
        }

        [Fact]
        public void IndiasWestZoneShowsItsAreasAndBackLeavesThemForIndiasMapThenTheWorldMap()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click playButton", "wait 2", "click pVpButton", "wait 2", "click india/button", "wait 3",
                    "click westZone/zoneButton", "click indiaShadow/enterButton", "wait 2");
                Assert.Equal("amerFort/areaButton: active", Runner.Show("amerFort/areaButton"));
                // Back unwinds one level at a time: from the areas to India's map, which hides
                // them, then to the world panel.
                play.Do("click HUD/backButton", "wait 2");
                Assert.Equal("indiaMapSelection/countryHolder: active", Runner.Show("indiaMapSelection/countryHolder"));
                Assert.Equal("amerFort/areaButton: not active", Runner.Show("amerFort/areaButton"));
                play.Do("click HUD/backButton", "wait 2");
                Assert.Equal("worldPanel: active", Runner.Show("worldPanel"));
            }
        }

        [Fact]
        public void AnArenaCosts10000Plus1000TimesTheSquareOfTheStagesUnlockedAndTooFewCoinsAreRefused()
        {
            using (Play play = Sylhet())
            {
                MiscGameData misc = GameController.Controller().DataManager.GetMiscGameData;
                // Two bought stages raise the cost to 10000 + 1000 × 2² = 14000, so 13999 coins
                // falls one short.
                misc.BuyStage("MIRPUR");
                misc.BuyStage("GULSHAN");
                Inventory inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
                inventory.Coin = 13999;
                play.Do("click amjadClock/areaButton");
                Assert.Equal("stageCost: 14000", Runner.Show("stageCost"));
                play.Do("click BuyButton");
                // A refused buy takes no coins, leaves the stage locked, closes the panel and
                // shows a toast.
                Assert.Equal(13999, inventory.Coin);
                Assert.True(misc.GetStageLockedState("AMJAD CLOCK"));
                Assert.Equal("buyPanel: not active", Runner.Show("buyPanel"));
                Assert.Contains("Toast: Not enough Resources", play.Log());
            }
        }

        [Fact]
        public void OutsidePvPAnAreaOffersTheSuperShotThenTheLoadingSceneStartsTheSinglePlayerField()
        {
            using (Play play = Sylhet())
            {
                // The first click opens the buy panel, BuyButton buys, and the second click
                // selects the now unlocked area.
                play.Do("click amjadClock/areaButton", "click BuyButton", "click amjadClock/areaButton");
                // Leaving PvP after the purchase sends the enter through the super shot offer and
                // on to the single player field.
                GameController.Controller().IsPVP = false;
                play.Do("click shyletShadow/enterButton", "wait 1");
                Assert.Equal("superShotBuy/holder: active", Runner.Show("superShotBuy/holder"));
                // About five seconds on, the loading scene runs, and one and a half more reach the
                // field with AMJAD CLOCK selected.
                play.Do("wait 5");
                Assert.Equal("LoadingScene", play.Scene);
                play.Do("wait 1.5");
                Assert.Equal("FieldSetUpSinglePlayer", play.Scene);
                Assert.Equal("AMJAD CLOCK", GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation);
            }
        }

        [Fact]
        public void BackLeavesTheDhakaDivisionThenTheMapGoesBackToTheMainMenu()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click playButton", "wait 2", "click pVpButton", "wait 2", "click dhakaCityButton", "click dhakaCityEnterButton", "wait 2");
                Assert.Equal("dhakaDivisionPanel: active", Runner.Show("dhakaDivisionPanel"));
                // Back closes the Dhaka division to the Bangladesh panel, and a second back leaves
                // the map for MainMenu.
                play.Do("click HUD/backButton", "wait 2");
                Assert.Equal("dhakaDivisionPanel: not active", Runner.Show("dhakaDivisionPanel"));
                Assert.Equal("bangladeshPanel: active", Runner.Show("bangladeshPanel"));
                play.Do("click HUD/backButton", "wait 1");
                Assert.Equal("MainMenu", play.Scene);
            }
        }

        [Fact]
        public void AFoundBotLeadsThroughTheTossAndTheLoadingSceneToTheField()
        {
            using (Play play = MatchMaking())
            {
                Assert.Equal("MatchMaking", play.Scene);
                Assert.Equal("arenaName: Mirpur Stadium", Runner.Show("arenaName"));
                Inventory inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
                int coins = inventory.Coin, energy = inventory.Energy;
                // The search sends a gameRoom event for MIRPUR and takes 1000 coins and 5 energy;
                // within the 21 seconds a bot is found.
                play.Do("click findButton", "wait 21");
                Assert.Contains("\"eventKey\":\"gameRoom\",\"gameArea\":\"MIRPUR\"", string.Join("", GameSparks.Core.GSServer.Sent.ConvertAll(r => r.JSON)));
                Assert.Equal(coins - 1000, inventory.Coin);
                Assert.Equal(energy - 5, inventory.Energy);
                Assert.True(GameController.Controller().IsBotMatch);
                // The opponent shown carries the player name of the bot data that GetRandomBot
                // returns.
                Assert.Equal("opponentAvatar/playerName: " + GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName, Runner.Show("opponentAvatar/playerName"));
                Assert.Equal("superShotBuy/holder: active", Runner.Show("superShotBuy/holder"));
                play.Do("wait 10");
                Assert.True(GamesparksManager.SparkManager().IsMyTurn());
                string log = play.Log();
                // InRange from 0 to the loading scene's index requires the toss to appear in the
                // log and to come before the loading scene.
                Assert.InRange(log.IndexOf("Scene loaded: TossScene"), 0, log.IndexOf("Scene loaded: LoadingScene"));
                Assert.Equal("FieldSetUp", play.Scene);
            }
        }

        [Fact]
        public void TheSearchNeedsTheFeeAndForANormalPlayerFiveEnergy()
        {
            using (Play play = MatchMaking())
            {
                Inventory inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
                // One coin short of the 1000 fee, the search is refused with a toast and nothing
                // is taken.
                inventory.Coin = 999;
                play.Do("click findButton");
                Assert.Contains("Toast: Not Enough Resources!", play.Log());
                Assert.Equal("findButton: active", Runner.Show("findButton"));
                Assert.Equal(999, inventory.Coin);

                inventory.Coin = 1000;
                // With the fee but 4 of the 5 energy, opsPanel opens instead and neither balance
                // changes, leaving findButton available.
                inventory.Energy = 4;
                play.Do("click findButton");
                Assert.Equal("opsPanel/holder: active", Runner.Show("opsPanel/holder"));
                Assert.Equal(4, inventory.Energy);
                Assert.Equal(1000, inventory.Coin);
                Assert.Equal("findButton: active", Runner.Show("findButton"));
            }
        }

        [Fact]
        public void ACancelledSearchRefundsTheFeeAndGoesBackToTheMap()
        {
            using (Play play = MatchMaking())
            {
                Inventory inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
                int coins = inventory.Coin;
                play.Do("click findButton", "wait 2");
                Assert.Equal(coins - 1000, inventory.Coin);
                // After the two cancel clicks the 1000 fee is back and the map scene loads.
                play.Do("click cancelSearchButton", "click cancelSearchButton", "wait 1");
                Assert.Equal(coins, inventory.Coin);
                Assert.Equal("BangladeshMapSelection", play.Scene);
                // Reloading the player from its save shows the refund was stored, not only held in
                // memory.
                GameController.Controller().DataManager.LoadGamePlayer();
                Assert.Equal(coins, GameController.Controller().DataManager.GamePlayer.Inventroy.Coin);
            }
        }
    }
}
