// Boot, splash and consent, title sign-in, played through the start program.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test drives a fresh Play through string steps passed to Do, such as wait, click, key,
    /// pause and resume. Each Play sits in a using block, so it is disposed even when an assert
    /// throws.
    /// </summary>
    public class BootTests
    {
        [Fact]
        public void BootKeepsTheScreenOnAndLoadsTheSplash()
        {
            using (Play play = new Play())
            {
                // A fifth of a second of play already reaches the splash scene. The sleep setting
                // is read back through the engine's static Screen.
                play.Do("wait 0.2");
                Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
                Assert.Equal("SplashScreen", play.Scene);
                Assert.NotNull(GameController.Controller());
            }
        }

        [Fact]
        public void FirstRunAsksForConsentAndKeepsIt()
        {
            using (Play play = new Play())
            {
                play.Do("wait 1");
                // After a second the consent panel is up and the scene is still the splash. The
                // policy link only leaves an OpenURL line in the log, and agreeing moves on to the
                // title and stores Agree as 1.
                Assert.Equal("infoPanel: active", Runner.Show("infoPanel"));
                Assert.Equal("SplashScreen", play.Scene);
                play.Do("click privacyPolicy", "click agreeButton", "wait 1");
                Assert.Contains("OpenURL: http://studio.example/privacy-policy/", play.Log());
                Assert.Equal("TitleScene", play.Scene);
                Assert.Equal(1, PlayerPrefs.GetInt("Agree"));
            }
        }

        [Fact]
        public void LaterRunsPassTheSplashByThemselves()
        {
            string folder;
            // The first run's using block ends before the second Play opens on the same data
            // folder. The second run therefore sees the consent the first run stored, and within a
            // second it reaches the title without showing infoPanel.
            using (Play first = new Play()) { first.Do("wait 1", "click agreeButton", "wait 1"); folder = first.DataFolder; }
            using (Play second = new Play(folder))
            {
                second.Do("wait 1");
                Assert.Equal("TitleScene", second.Scene);
                Assert.Equal("infoPanel: not active", Runner.Show("infoPanel"));
            }
        }

        [Fact]
        public void TitleSignsInBeforeTheGameButtonWorks()
        {
            // The app version is taken from this environment variable for the run; it is cleared
            // again after the using block so the next test starts without it.
            System.Environment.SetEnvironmentVariable("GAME_VERSION", "0.9");
            using (Play play = new Play())
            {
                play.Do("wait 1", "click agreeButton", "wait 1");
                Assert.Equal("fbLoginPanel: active", Runner.Show("fbLoginPanel"));
                // Before sign-in the game button is not interactable, and clicking it leaves the
                // scene on the title.
                Assert.False(Runner.Find("newGameButton").GetComponent<UnityEngine.UI.Button>().interactable);
                play.Do("click newGameButton");
                Assert.Equal("TitleScene", play.Scene);
                // After the sign-in button and three seconds, the device counts as authenticated
                // and the log holds the player's id.
                play.Do("click fbButton", "wait 3");
                Assert.True(GamesparksManager.SparkManager().IsDeviceAuthinticated());
                Assert.Contains("playerId: player-", play.Log());
                // The server serves 1.0, which differs from this app's 0.9.
                Assert.Equal("updateRequiredGO: active", Runner.Show("updateRequiredGO"));
                // Once signed in on this fresh data folder, the game button leads to player
                // creation, not home.
                play.Do("click newGameButton", "wait 0.5");
                Assert.Equal("PlayerCreationNew2", play.Scene);
            }
            System.Environment.SetEnvironmentVariable("GAME_VERSION", null);
        }

        [Fact]
        public void BackOnTheTitleWarnsThenQuitsOnASecondPress()
        {
            using (Play play = new Play())
            {
                // The first Escape only raises the toast. After three seconds a second Escape
                // still does not quit, so that press counts as a new first press. A third Escape
                // right after it does quit.
                play.Do("wait 1", "click agreeButton", "wait 1", "key Escape");
                Assert.Contains("Toast: Press Back Again to quit Application.", play.Log());
                Assert.False(play.Runner.Quit);
                play.Do("wait 3", "key Escape");
                Assert.False(play.Runner.Quit);
                play.Do("key Escape");
                Assert.True(play.Runner.Quit);
            }
        }

        [Fact]
        public void PauseAndFocusTellTheServerAndAPvPOpponent()
        {
            using (Play play = new Play())
            {
                play.Do("wait 1", "pause");
                // The last entry of the server's Sent list is the request that pause sent; its
                // lobbyStatus is 0 on pause and 1 on resume.
                Assert.Equal(0, GameSparks.Core.GSServer.Sent[GameSparks.Core.GSServer.Sent.Count - 1].GetInt("lobbyStatus"));
                play.Do("resume");
                Assert.Equal(1, GameSparks.Core.GSServer.Sent[GameSparks.Core.GSServer.Sent.Count - 1].GetInt("lobbyStatus"));

                // With IsPVP set, pausing also withdraws the challenge and sends playerStatus
                // "true". All requests are joined as JSON so their order does not matter. Staying
                // paused for eleven seconds marks this player as disconnected.
                GameController.Controller().IsPVP = true;
                play.Do("pause");
                string sent = string.Join("", GameSparks.Core.GSServer.Sent.ConvertAll(r => r.JSON));
                Assert.Contains("WithdrawChallengeRequest", sent);
                Assert.Contains("\"playerStatus\":\"true\"", sent);
                play.Do("wait 11");
                Assert.True(GameController.Controller().IsIAmDisconnected);
            }
        }

        [Fact]
        public void WithASaveTheGameButtonAppliesTheServersRecordAndGoesHome()
        {
            // HomeTests.Home gives a Play that is already home with data saved. The saved player's
            // id must equal the id the server signed in with, and a new player has no trophies.
            using (Play play = HomeTests.Home())
            {
                Assert.True(GameController.Controller().DataManager.dataSaved);
                Assert.Equal("HomeScene", play.Scene);
                Assert.Equal(GamesparksManager.SparkManager().PlayerId(), GameController.Controller().DataManager.GamePlayer.GamesparkId);
                Assert.Equal("trophiNumber: 0", Runner.Show("trophiNumber"));
            }
        }
    }
}
