// The tournament's entry, home and reward, for ELITE players only, with a tournament set in the server's file.
using System;
using System.IO;
using Carrier;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TournamentTests
    {
        // A created player's second start, with a tournament that ends at the given time set in the server's file.
        static Play HomeWithTournament(DateTime end, bool subscribed)
        {
            string folder;
            // The first start creates the player and leaves before the file is edited, so the
            // second Play reads the edited records; only the data folder is kept.
            using (Play first = HomeTests.CreatePlayer()) { first.Do("click buttonContinue", "wait 1"); folder = first.DataFolder; }
            string file = Path.Combine(folder, "gameServer.json");
            JObject records = JObject.Parse(File.ReadAllText(file));
            // One reward band from 0 to 100 covers every rank, so the collected reward is always
            // 5000 coins and 20 points, which the reward test expects.
            records["tournament"] = JObject.Parse("{'_id':'TL','tournamentName':'Dhaka Cup','isActive':true,'tournamentRewardList':"
                + "[{'percentageRatio':{'lowRange':0,'highRange':100},'reward':{'coinValue':5000,'velrolorPoint':20}}]}");
            // The "s" format writes local time with no zone, such as 2024-01-05T14:30:00.
            records["tournament"]["endDate"] = end.ToString("s");
            // The home checks the subscription of the number the player's record holds.
            ((JProperty)records["players"].First).Value["phoneNumber"] = "01700000000";
            File.WriteAllText(file, records.ToString());
            Play play = new Play(folder);
            // Set after the Play is built but before it runs: a subscription yields ELITE, and
            // without one the tournament is refused.
            CarrierBilling.Subscribed = subscribed;
            // The Play is returned open on the home, and the caller's using disposes it.
            play.Do("wait 3", "click newGameButton", "wait 5");
            return play;
        }

        [Fact]
        public void AnElitePlayerEntersTheTournamentAndPlaysItsMatch()
        {
            using (Play play = HomeWithTournament(DateTime.Now.AddDays(2), true))
            {
                Assert.Equal(VIPState.ELITE, GameController.Controller().vipState);
                play.Do("click playButton", "wait 2", "click tournamentHome", "wait 1");
                Assert.Equal("entryController/holder: active", Runner.Show("entryController/holder"));
                Assert.Equal("tournamentName: Dhaka Cup", Runner.Show("tournamentName"));
                play.Do("click enterButton", "wait 6");
                Assert.Equal("TournamentHomeGrand", play.Scene);
                Assert.Equal("roundText: Dhaka Cup", Runner.Show("roundText"));
                Assert.True(GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament);
                // The coin count is kept so the assertion below can show that a tournament match
                // takes no coins.
                int coins = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin;
                play.Do("click playTournamentButton", "wait 2");
                Assert.Equal("MatchMaking", play.Scene);
                Assert.True(GameController.Controller().IsTournamentMatch);
                // In a tournament match the find button cannot be pressed.
                Assert.False(Runner.Find("findButton").GetComponent<UnityEngine.UI.Button>().interactable);
                Assert.Equal(coins, GameController.Controller().DataManager.GamePlayer.Inventroy.Coin);
            }
        }

        [Fact]
        public void WhenTheTournamentHasEndedItsRewardIsCollected()
        {
            using (Play play = HomeWithTournament(DateTime.Now.AddDays(2), true))
            {
                play.Do("click playButton", "wait 2", "click tournamentHome", "wait 1", "click enterButton", "wait 6");
                // The server's operators end the tournament.
                string file = Path.Combine(play.DataFolder, "gameServer.json");
                JObject records = JObject.Parse(File.ReadAllText(file));
                // An end one minute past makes the tournament ended at the next home check.
                records["tournament"]["endDate"] = DateTime.Now.AddMinutes(-1).ToString("s");
                File.WriteAllText(file, records.ToString());
                int coins = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin;
                int vp = GameController.Controller().DataManager.GamePlayer.Inventroy.Pechanium;
                // Going back twice and pressing play again returns to the home, which now offers
                // to collect.
                play.Do("click HUD/backButton", "wait 2", "click HUD/backButton", "wait 3", "click playButton", "wait 2");
                Assert.Equal("tournamentCollectButton: active", Runner.Show("tournamentCollectButton"));
                play.Do("click tournamentCollectButton");
                Assert.Equal("qualifiedGo: active", Runner.Show("qualifiedGo"));
                play.Do("click okButton", "wait 3");
                Inventory inventory = GameController.Controller().DataManager.GamePlayer.Inventroy;
                // The band's coinValue goes to Coin and its velrolorPoint to Pechanium.
                Assert.Equal(coins + 5000, inventory.Coin);
                Assert.Equal(vp + 20, inventory.Pechanium);
                // Collecting also clears the entry, so the player has to enter again.
                Assert.False(GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament);
                Assert.Equal("MainMenu", play.Scene);
            }
        }

        [Fact]
        public void ANormalPlayerIsRefusedTheTournament()
        {
            // Unsubscribed, the player stays on MainMenu: the entry panel stays closed and the
            // restriction panel opens.
            using (Play play = HomeWithTournament(DateTime.Now.AddDays(2), false))
            {
                play.Do("click playButton", "wait 2", "click tournamentHome", "wait 1");
                Assert.Equal("MainMenu", play.Scene);
                Assert.Equal("entryController/holder: not active", Runner.Show("entryController/holder"));
                Assert.Equal("accessRerstrictedPanel: active", Runner.Show("accessRerstrictedPanel"));
            }
        }
    }
}
