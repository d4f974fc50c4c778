// M1-M5, M7: the map, the Dhaka division, matchmaking against a bot, cancelling, the toss and the loading scene.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        // From home to the matchmaking scene of a Dhaka division area.
        internal static Play MatchMaking()
        {
            Play play = HomeTests.Home();
            play.Do("click playButton", "wait 2", "click pVpButton", "wait 2", "click dhakaCityButton", "click dhakaCityEnterButton", "wait 2",
                "click MIRPUR/areaButton", "click dhakaCityEnterButton", "wait 3");
            return play;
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
                play.Do("click findButton", "wait 21");
                Assert.Equal(coins - 1000, inventory.Coin);
                Assert.Equal(energy - 5, inventory.Energy);
                Assert.True(GameController.Controller().IsBotMatch);
                Assert.Equal("opponentAvatar/playerName: " + GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName, Runner.Show("opponentAvatar/playerName"));
                Assert.Equal("superShotBuy/holder: active", Runner.Show("superShotBuy/holder"));
                play.Do("wait 10");
                Assert.True(GamesparksManager.SparkManager().IsMyTurn());
                string log = play.Log();
                Assert.InRange(log.IndexOf("Scene loaded: TossScene"), 0, log.IndexOf("Scene loaded: LoadingScene"));
                Assert.Equal("FieldSetUp", play.Scene);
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
                play.Do("click cancelSearchButton", "wait 1");
                Assert.Equal(coins, inventory.Coin);
                Assert.Equal("BangladeshMapSelection", play.Scene);
                GameController.Controller().DataManager.LoadGamePlayer();
                Assert.Equal(coins, GameController.Controller().DataManager.GamePlayer.Inventroy.Coin);
            }
        }
    }
}
