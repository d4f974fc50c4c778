// The global and private chat, the in-match emoji, the Facebook friend challenge and the opponent's focus.
using System.Linq;
using GameSparks.Core;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SocialTests
    {
        /// <summary>
        /// Joins the JSON of every request sent so far, in sending order and with no separator, so
        /// a test can look for one event's fragment with Assert.Contains without knowing where it
        /// falls.
        /// </summary>
        static string SentEvents() { return string.Join("", GSServer.Sent.ConvertAll(r => r.JSON)); }

        [Fact]
        public void GlobalChatShowsAPostedMessageAndSendsTheTypedOnesWhichComeBack()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click friendButton", "wait 1", "click globalChatButton");
                Assert.Equal("chattingController/holder: active", Runner.Show("chattingController/holder"));
                // The shown line joins the playerName from playerData and the message as "name:
                // message", so this post must read "Rafi: khelba?" in the box.
                GSServer.PostScriptMessage("globalChatMessage", new GSRequestData("{\"message\":\"khelba?\",\"playerData\":{\"_id\":\"player-2\",\"playerName\":\"Rafi\"}}"));
                play.Do("wait 1");
                Assert.Equal("chatBoxTransform/messageText: Rafi: khelba?", Runner.Show("chatBoxTransform/messageText"));
                play.Do("type inputText ami ready", "click sendButton", "wait 1", "type inputText cholo", "click sendButton", "wait 1");
                // Only the first typed text is matched against the sent events; the second
                // ("cholo") is checked only by its echo below.
                Assert.Contains("\"eventKey\":\"globalChatting\",\"chatMessage\":\"ami ready\"", SentEvents());
                // The server passes each message on to the players online, its sender included.
                string me = GameController.Controller().DataManager.GamePlayer.Name;
                // Every TextMeshPro text under the chat box is gathered, so a message is found
                // whichever child line holds it; Contains needs an exact "name: text" match.
                string[] chat = Runner.Find("chatBoxTransform").GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
                Assert.Contains(me + ": ami ready", chat);
                Assert.Contains(me + ": cholo", chat);
            }
        }

        [Fact]
        public void InTheMatchTheOpponentsEmojiShowsInItsBubbleAndATappedOneIsSent()
        {
            using (Play play = MapTests.MatchMaking())
            {
                // The wait has to cover matchmaking and the load of the field, since the next
                // assertion expects the FieldSetUp scene.
                play.Do("click findButton", "wait 32");
                Assert.Equal("FieldSetUp", play.Scene);
                // The chatID picks the emoji, and the assertion below expects chatID 3 to show the
                // sprite named "sprite3".
                GSServer.PostScriptMessage("chatRoom", new GSRequestData("{\"chatID\":3}"));
                play.Do("wait 1");
                Assert.Equal("messageBubble: active", Runner.Show("messageBubble"));
                Assert.Equal("sprite3", Runner.Find("ChaterAppController").GetComponent<ChaterAppController>().messageImage.sprite.name);
                // Two more seconds hide the bubble, so it stays up for less than three seconds
                // after the message.
                play.Do("wait 2");
                Assert.Equal("messageBubble: not active", Runner.Show("messageBubble"));
                // After a ball the emoji panel opens, and a tapped emoji goes to the opponent through the server.
                for (int f = 0; f < 30 * 30 && Runner.Find("chatPanel") == null; f++) play.Runner.Frame();
                // The button's number is what goes out as chatID, here 5.
                play.Do("click messageButton5");
                Assert.Contains("\"eventKey\":\"sendChatMessage\",\"chatID\":5", SentEvents());
            }
        }

        [Fact]
        public void APostedPrivateMessageIsKeptForItsSender()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click friendButton", "wait 1", "click privateChatButton");
                Assert.Equal("privateChattingController/holder: active", Runner.Show("privateChattingController/holder"));
                // The message is stored under its senderID, so it can be read back by "player-2"
                // without any row being shown.
                GSServer.PostScriptMessage("privateChatMessage", new GSRequestData("{\"senderID\":\"player-2\",\"chatMessage\":\"salam\"}"));
                play.Do("wait 1");
                Assert.Equal("salam", GameController.Controller().DataManager.PrivateChat.GetLastMessage("player-2"));
            }
        }

        [Fact]
        public void WithoutFacebookTheFriendListIsEmptyAndAnIssuedChallengeStartsAMatch()
        {
            using (Play play = HomeTests.Home())
            {
                play.Do("click friendButton", "wait 1", "click fbChallengeButton", "wait 1");
                // Without a Facebook login, the challenge view shows notifyText in place of a
                // friend list.
                Assert.NotNull(Runner.Find("notifyText"));
                // The challenge comes as a plain message, not a script message, and carries the
                // challengeId that the accept must send back.
                GSServer.PostMessage("ChallengeIssuedMessage", new GSRequestData("{\"challenge\":{\"challengeId\":\"challenge-1\",\"challenger\":{\"id\":\"player-2\"}}}"));
                play.Do("wait 1");
                Assert.Equal("acceptChallengeButton: active", Runner.Show("acceptChallengeButton"));
                play.Do("click acceptChallengeButton");
                // Accepting sends the challenge's id as challengeInstanceId.
                Assert.Contains("\"challengeInstanceId\":\"challenge-1\"", SentEvents());
                // The start message names the opponent as next player and marks the first ball;
                // after it the game must load the field as a PVP match, not a bot match.
                GSServer.PostMessage("ChallengeStartedMessage", new GSRequestData("{\"challenge\":{\"challengeId\":\"challenge-1\",\"nextPlayer\":\"player-2\"},\"scriptData\":{\"isFirstBall\":true}}"));
                play.Do("wait 4");
                Assert.Equal("FieldSetUp", play.Scene);
                Assert.True(GameController.Controller().IsPVP);
                Assert.False(GameController.Controller().IsBotMatch);
            }
        }

        [Fact]
        public void AnOpponentOutOfFocusForTenSecondsCountsAsDisconnected()
        {
            using (Play play = HomeTests.Home())
            {
                // The manager is read once, and the flags checked below are read from it after
                // each message.
                GamesparksManager server = GamesparksManager.SparkManager();
                GSServer.PostScriptMessage("PlayerOutOfFocus", new GSRequestData("{\"fKey\":true}"));
                play.Do("wait 1");
                Assert.True(server.IsOpponentOutOfFocus);
                // One second after fKey true the opponent is out of focus but not yet
                // disconnected; the eleven-second wait below takes the total past ten seconds,
                // which flips the disconnection flag.
                Assert.False(server.IsOpponentPlayerDisconnected);
                play.Do("wait 11");
                Assert.True(server.IsOpponentPlayerDisconnected);

                // Both messages are posted, and after them the focus flag and the disconnection
                // flag are both clear.
                GSServer.PostScriptMessage("PlayerOutOfFocus", new GSRequestData("{\"fKey\":false}"));
                GSServer.PostScriptMessage("PlayerDisconnectionMessage", new GSRequestData("{\"isPlayerDisconnected\":false}"));
                play.Do("wait 1");
                Assert.False(server.IsOpponentOutOfFocus);
                Assert.False(server.IsOpponentPlayerDisconnected);
                // A disconnection message sets the flag at once, without the ten-second wait that
                // focus loss needs.
                GSServer.PostScriptMessage("PlayerDisconnectionMessage", new GSRequestData("{\"isPlayerDisconnected\":true}"));
                play.Do("wait 1");
                Assert.True(server.IsOpponentPlayerDisconnected);
            }
        }
    }
}
