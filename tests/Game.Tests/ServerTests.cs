// The rules GamesparksManager applies to what the game server sends, through its own code.
using GameSparks.Core;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// These tests use a bare Play that never goes home. GSServer.Sent counts the requests sent,
    /// and GSServer.NextErrors sets the error carried by the next answer.
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// JSON text is parsed into GSRequestData, which serves both as error details and as script
        /// message payloads.
        /// </summary>
        static GSData Data(string json) { return new GSRequestData(json); }

        [Fact]
        public void DeviceAuthenticationMarksTheDeviceAuthenticated()
        {
            using (Play play = new Play())
            {
                GamesparksManager gs = GamesparksManager.SparkManager();
                Assert.False(gs.IsDeviceAuthinticated());
                gs.DeviceAuthentication();
                // One frame lets the server's answer be handled before the flag is read.
                play.Runner.Frame();
                Assert.True(gs.IsDeviceAuthinticated());
            }
        }

        [Fact]
        public void AFailedAuthenticationLeavesTheDeviceSignedOutAndTriesAgain()
        {
            using (Play play = new Play())
            {
                GamesparksManager gs = GamesparksManager.SparkManager();
                // The error is set before the request, so the first answer fails and the device
                // stays unauthenticated.
                GSServer.NextErrors = Data("{\"DETAILS\":\"UNRECOGNISED\"}");
                int sent = GSServer.Sent.Count;
                gs.DeviceAuthentication();
                play.Runner.Frame();
                Assert.False(gs.IsDeviceAuthinticated());
                Assert.Equal(sent + 1, GSServer.Sent.Count);
                // A wait of 3.1 seconds sends exactly one more request, and the frame after it
                // handles that answer and authenticates the device.
                play.Runner.Wait(3.1f);
                Assert.Equal(sent + 2, GSServer.Sent.Count);
                play.Runner.Frame();
                Assert.True(gs.IsDeviceAuthinticated());
            }
        }

        [Fact]
        public void ScriptMessagesSetTheOpponentTheResultAndItsData()
        {
            using (Play play = new Play())
            {
                GamesparksManager gs = GamesparksManager.SparkManager();
                play.Runner.Frame();
                // All three messages are posted before a single frame, which handles them
                // together. The opponent id from gameRoom matches the _id in opponentData.
                GSServer.PostScriptMessage("gameRoom", Data("{\"playerId\":\"me\",\"opponentId\":\"rival-7\",\"isCreateDatabase\":true}"));
                GSServer.PostScriptMessage("winLose", Data("{\"isWon\":true}"));
                GSServer.PostScriptMessage("opponentData", Data("{\"_id\":\"rival-7\",\"playerName\":\"Rival\",\"avatarIndex\":2}"));
                play.Runner.Frame();
                Assert.Equal("rival-7", gs.GetOpponentId());
                Assert.True(gs.IsCreateFirebaseDatabase());
                Assert.True(gs.IsGetResult());
                Assert.True(gs.IsWonTheGame());
                Assert.Equal("Rival", gs.GetOpponentData().playerName);
                Assert.Equal(2, gs.GetOpponentData().avatarIndex);
            }
        }
    }
}
