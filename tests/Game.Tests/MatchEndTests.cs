// The end of a PvP or bot match (MatchEndScene: EndSceneController shows MatchEndPvP), its rewards, the ad
// bonus and the winner chest that home offers afterwards.
using Player;
using Xunit;

namespace Game.Tests
{
    public class MatchEndTests
    {
        // The end of a bot match as GollyUIController.EndGameOffline leaves it: the scores and the result, then MatchEndScene.
        static void EndBotMatch(int playerRuns, int opponentsRuns)
        {
            GameController game = GameController.Controller();
            // Both flags make the end scene treat this as a PvP match against a bot. SelectBot
            // picks that bot before the end is reached.
            game.IsPVP = true;
            game.IsBotMatch = true;
            game.DataManager.SelectBot();
            game.SetEndPanelInfo(new EndPanelInfo
            {
                playerRuns = playerRuns, opponentsRuns = opponentsRuns, playerWickets = 1, wicketBot = 2,
                runPerBall = new int[6], opponentRunPerBall = new int[6],
                playerWon = playerRuns > opponentsRuns, isDrawnMatch = playerRuns == opponentsRuns,
            });
            game.GoToMatchEndScene();
        }

        static int Coins() { return GameController.Controller().DataManager.GamePlayer.Inventroy.Coin; }

        [Fact]
        public void AWonBotMatchPaysCoinsAndTheAdBonusThenHomeOffersTheWinnerChest()
        {
            using (Play play = HomeTests.Home())
            {
                int coins = Coins();
                EndBotMatch(14, 9);
                // The wait lets the clips' events run.
                play.Do("wait 11");
                Assert.Equal("matchEndPvP: active", Runner.Show("matchEndPvP"));
                Assert.Equal("endPanelSinglePlayer: not active", Runner.Show("endPanelSinglePlayer"));
                // Home starts the player at 0 trophies, so one win shows 5.
                Assert.Equal("playerTrophy: 5", Runner.Show("playerTrophy"));
                Assert.Equal("playerWinningStreak: 1", Runner.Show("playerWinningStreak"));
                Assert.Equal("playerRunsTotal: 14", Runner.Show("playerRunsTotal"));
                Assert.Equal("winnerCharactersHolder/character0: active", Runner.Show("winnerCharactersHolder/character0"));
                // The clips' events: the winner falls in, the coins arrive, the chest comes.
                Assert.Equal("singleStarFullScreen: active", Runner.Show("singleStarFullScreen"));
                Assert.Equal("winnerChestChotoStar: active", Runner.Show("winnerChestChotoStar"));
                // The 2000 win coins are paid before any ad is watched.
                Assert.Equal(coins + 2000, Coins());

                // The video takes the phone's focus while it plays.
                play.Do("click watchVideo", "pause", "resume", "click claimButton", "click claimButton");
                Assert.Equal(coins + 2500, Coins());
                play.Do("click mainMenu", "wait 5");
                Assert.Equal("HomeScene", play.Scene);
                Assert.Equal("chestName: Bronze Chest", Runner.Show("chestName"));
                // Going home shows the chest but pays no more coins.
                Assert.Equal(coins + 2500, Coins());
            }
        }

        // A player with 10 trophies and a streak of 2: a win pays 2000 coins, 5 trophies and a longer streak and
        // leaves the chest flag for home; a draw pays 1000 coins; a loss costs 3 trophies and the streak.
        [Theory]
        [InlineData(14, 9, 2000, 15, 3, 1, true)]
        [InlineData(9, 9, 1000, 10, 2, 0, false)]
        [InlineData(5, 9, 0, 7, 0, 0, false)]
        public void TheResultDecidesCoinsTrophiesStreakAndTheChestFlag(int playerRuns, int opponentsRuns, int coinsWon, int trophies, int streak, int wins, bool chest)
        {
            using (Play play = HomeTests.Home())
            {
                DataManager data = GameController.Controller().DataManager;
                data.GamePlayer.Trophy.TrophyAmount = 10;
                data.GamePlayer.WinningStreak.WinningStreakValue = 2;
                // The start values are saved so that the match end reads 10 trophies and a streak
                // of 2.
                data.SaveData();
                int coins = Coins();
                EndBotMatch(playerRuns, opponentsRuns);
                play.Do("wait 1");
                Assert.Equal(coins + coinsWon, Coins());
                Assert.Equal(trophies, data.GamePlayer.Trophy.TrophyAmount);
                Assert.Equal(streak, data.GamePlayer.WinningStreak.WinningStreakValue);
                Assert.Equal(wins, data.EventManager.GetEventCount(CoreData.Event.WIN_PVP_MATCH));
                Assert.Equal(playerRuns, data.EventManager.GetEventCount(CoreData.Event.SCORE_RUNS));
                play.Do("click mainMenu");
                // The chest flag is read only after leaving through mainMenu.
                Assert.Equal(chest, data.GetMiscGameData.IsWonCurrentGame);
            }
        }
    }
}
