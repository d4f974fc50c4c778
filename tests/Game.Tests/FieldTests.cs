// The bot match in FieldSetUp, bowling, the field setup and appeals, the tutorial match.
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class FieldTests
    {
        readonly ITestOutputHelper output;
        public FieldTests(ITestOutputHelper output) { this.output = output; }

        // The created player's bot match, entered as the toss leaves it: PvP against a bot, the player's turn first.
        internal static Play BotMatch()
        {
            Play play = HomeTests.Home();
            EnterAsTheTossLeavesIt();
            play.Do("wait 1");
            return play;
        }

        static void EnterAsTheTossLeavesIt()
        {
            GameController game = GameController.Controller();
            game.IsPVP = true;
            game.IsBotMatch = true;
            game.DataManager.GameLocation.CurrentSelectedLocation = "MIRPUR";
            // With the player's own id as next, the first turn is the player's.
            GamesparksManager.SparkManager().NextPlayerId = GamesparksManager.SparkManager().PlayerId();
            // The bot is chosen before FieldSetUp loads.
            game.DataManager.SelectBot();
            SceneManager.LoadScene("FieldSetUp");
        }

        // Watches the bowled ball and plays the drag as it nears the batsman.
        internal static void Bat(Play play, string drag)
        {
            // 30 * 30 frames caps the watch, so a ball that never comes cannot hang the test.
            for (int i = 0; i < 30 * 30; i++)
            {
                Ball ball = RunTimeData.instance.Ball;
                // The drag is played once, when the ball passes x 2.3 near the batsman; IsHit
                // keeps it from being played twice.
                if (ball.Delivered && !ball.IsHit && ball.transform.position.x > 2.3f) { play.Do(drag); break; }
                play.Runner.Frame();
            }
            // Waiting for the ball to finish lets the next call start on a new delivery.
            for (int i = 0; i < 30 * 30 && RunTimeData.instance.Ball.Delivered; i++) play.Runner.Frame();
        }

        // The player bats first; a ball left alone hits the stumps, five pulls to the right hit the side wall's one-run zone or a six;
        // after six legal balls the bot bats its six through TryLuck, and the score board ends the game.
        [Fact]
        public void ABotMatchPlayedBySlingDragsEndsInTheMatchEnd()
        {
            using (Play play = BotMatch())
            {
                // A fixed seed makes the deliveries and outcomes asserted below repeat on every
                // run.
                Random.InitState(9);
                Leave(play);
                // One left ball and five pulls make the innings' six legal balls.
                for (int i = 1; i < 6; i++) Bat(play, "drag 640 464 800 464");
                Assert.Equal("ballText0: W", Runner.Show("ballText0"));
                // The board shows 1 + 1 + 1 + 1 + 6 = 10 runs.
                Assert.Equal("runText: 10", Runner.Show("runText"));
                // Up to 3600 frames let the bot's six balls and the score board finish.
                for (int f = 0; f < 30 * 120 && play.Scene == "FieldSetUp"; f++) play.Runner.Frame();

                Assert.Equal("MatchEndScene", play.Scene);
                EndPanelInfo info = GameController.Controller().GetEndPanelInfo();
                Assert.Equal(new[] { -1, 1, 1, 1, 1, 6 }, info.runPerBall);
                // 9 is the sum of runPerBall with the wicket's -1: -1 + 1 + 1 + 1 + 1 + 6 = 9.
                Assert.Equal(9, info.playerRuns);
                Assert.Equal(1, info.playerWickets);
                // Whatever the bot scores, playerWon must agree with the runs.
                Assert.Equal(info.playerRuns > info.opponentsRuns, info.playerWon);
                Assert.Contains("Scene loaded: FieldSetUp", play.Log());
            }
        }

        // The innings changes after six legal balls: the turn passes to the bot, whose shots need no drag.
        [Fact]
        public void AfterSixLegalBallsTheBotBats()
        {
            using (Play play = BotMatch())
            {
                Random.InitState(1);
                for (int i = 0; i < 6; i++) Leave(play);
                Assert.False(GamesparksManager.SparkManager().IsMyTurn());
                // After the change, Ball stays at 6 and the bot's balls count in BallBot.
                Assert.Equal(6, GollyUIController.gollyUIController.Ball);
                Leave(play);
                Assert.Equal(1, GollyUIController.gollyUIController.BallBot);
                Assert.Equal(6, GollyUIController.gollyUIController.Ball);
            }
        }

        // Bowled: the ball left alone breaks the stumps through their collider, and the board marks a wicket.
        [Fact]
        public void ABallThatHitsTheStumpsIsBowled()
        {
            using (Play play = BotMatch())
            {
                Random.InitState(9);
                StampController stumps = RunTimeData.instance.StampController;
                // The stumps break on their own: no drag is played.
                for (int f = 0; f < 30 * 30 && !stumps.StampBroken; f++) play.Runner.Frame();
                Assert.True(stumps.StampBroken);
                Assert.False(RunTimeData.instance.Ball.IsHit);
                Leave(play);
                Assert.Equal("ballText0: W", Runner.Show("ballText0"));
                Assert.Contains("Analytics: Wickets_Taken", play.Log());
            }
        }

        // A long pull aims the shot by its direction: straight down to the centre, down and left to the left side.
        [Fact]
        public void ALongPullsDirectionAimsTheShot()
        {
            using (Play play = BotMatch())
            {
                Random.InitState(10);
                // From (640, 464), a pull to (640, 300) is straight down and one to (540, 300) is
                // down and left.
                Bat(play, "drag 640 464 640 300");
                Assert.Contains("Analytics: Center_Shot", play.Log());
                Bat(play, "drag 640 464 540 300");
                Assert.Contains("Analytics: Left_Side_Shot", play.Log());
                Assert.DoesNotContain("Analytics: Right_Side_Shot", play.Log());
            }
        }

        // A first start's creation plays the tutorial match: the player taps through its messages, plays the
        // sling as each ball nears, uses the super stack, and its stack shot off the walls offers bowling or home.
        [Fact]
        public void TheTutorialMatchTeachesTheSlingAndTheSuperStackAndGoesHome()
        {
            using (Play play = HomeTests.CreatePlayer())
            {
                play.Do("click buttonContinue");
                Random.InitState(3);
                // At most 4500 frames; messages are tapped away before any other action is tried.
                for (int f = 0; f < 30 * 150 && Runner.Find("gotoBowlingButton") == null; f++)
                {
                    play.Runner.Frame();
                    Ball ball = RunTimeData.instance.Ball;
                    UnityEngine.UI.Button stack = Runner.Find("SpecialShotButton")?.GetComponent<UnityEngine.UI.Button>();
                    if (Runner.Find("tapToContinueButton") != null) play.Do("click tapToContinueButton");
                    else if (stack != null && stack.interactable && Runner.Find("PhaseOne") != null) play.Do("click SpecialShotButton");
                    else if (Runner.Find("PhaseTwo") != null && ball.Delivered && !ball.IsHit && ball.transform.position.x > 2.3f && ball.transform.position.x < 3f)
                        play.Do("drag 640 464 540 300");
                }
                Assert.Equal("dialogueText: Great stack shot mate! Lets move on to bowling", Runner.Show("dialogueText"));
                Assert.Contains(" + ", Runner.Show("showRunText"));
                play.Do("click keepBattingButton", "wait 2");
                Assert.Equal("HomeScene", play.Scene);
                Assert.Contains("Analytics: Tutorial_Skip", play.Log());
            }
        }

        // A ball left alone that hits the pad is appealed for LBW; the umpire gives it out, and the next ball's
        // shot goes to the board instead of to a run-out appeal.
        [Fact]
        public void AnAcceptedLbwAppealLeavesTheNextBallToTheBoard()
        {
            using (Play play = BotMatch())
            {
                Random.InitState(10);
                bool lbwOut = false;
                // The outcome text is polled every frame until it reads Out.
                for (int f = 0; f < 30 * 30 && !lbwOut; f++) { play.Runner.Frame(); lbwOut = Runner.Show("outcomeText") == "outcomeText: Out"; }
                Assert.True(lbwOut);
                Assert.True(RunTimeData.instance.Ball.hitOnPad);
                Assert.False(RunTimeData.instance.StampController.StampBroken);
                for (int f = 0; f < 30 * 30 && RunTimeData.instance.Ball.Delivered; f++) play.Runner.Frame();
                // Once the ball is done no out appeal is pending, so the next shot is scored on
                // the board.
                Assert.False(RunTimeData.instance.FielderManager.AppealingOut);
                Bat(play, "drag 640 464 800 464");
                Assert.Equal("ballText0: 1", Runner.Show("ballText0"));
            }
        }

        // The end panel's and the custom setup's buttons are not on screen during play; the field setup button opens
        // the custom setup; a preset and apply move the fielders there and close it, and the bowler's setup stays for the next ball.
        [Fact]
        public void ACustomFieldSetupPresetMovesTheFielders()
        {
            using (Play play = BotMatch())
            {
                // The preset is copied before play; defensive2 is the setup at index 1.
                Vector2[] preset = (Vector2[])Object.FindObjectOfType<FieldPosSetUpController>().GetDefensiveSetup(1).Clone();
                // These buttons are hidden during play, so the clicks change nothing and the scene
                // stays.
                play.Do("click mainMenu", "click applyBtn");
                Assert.Equal("FieldSetUp", play.Scene);
                Assert.Equal("applyBtn: not active", Runner.Show("applyBtn"));
                play.Do("click customFsButton", "wait 1", "click defensive2", "click applyBtn", "wait 1");
                Assert.Equal("applyBtn: not active", Runner.Show("applyBtn"));
                Fielder[] fielders = RunTimeData.instance.FielderManager.getAllFielders();
                for (int i = 0; i < fielders.Length; i++)
                    Assert.True(Vector2.Distance(preset[i], new Vector2(fielders[i].transform.position.x, fielders[i].transform.position.z)) < 0.5f, i + ": " + fielders[i].transform.position);
                Assert.Equal("miniMap: active", Runner.Show("miniMap"));
                Bat(play, "drag 640 464 640 300");
                // Fielder 0 must still stand on the preset after a ball.
                Assert.True(Vector2.Distance(preset[0], new Vector2(fielders[0].transform.position.x, fielders[0].transform.position.z)) < 0.5f);
            }
        }

        // With the match driver on the bowling side (its inspector flag), the player taps the pitch for the drop
        // zone, taps again to start the run-up and taps the quality meter; the meter's indicator moves only by its
        // clip, so it reads a slow ball; the bot bats it.
        [Fact]
        public void ThePlayerBowlsByTapsOnThePitchAndTheQualityMeter()
        {
            using (Play play = HomeTests.Home())
            {
                EnterAsTheTossLeavesIt();
                // One frame lets TestSim_GM exist before its flag is cleared, ahead of the first
                // ball.
                play.Runner.Frame();
                Object.FindObjectOfType<TestSim_GM>().isBattingMinigame = false;
                for (int f = 0; f < 30 * 10 && Runner.Find("ballCollisionPlane") == null; f++) play.Runner.Frame();
                // A short drag on the pitch picks the drop zone and shows the angle arrow.
                play.Do("drag 640 300 660 300");
                Assert.Equal("pitchAngleArrow: active", Runner.Show("pitchAngleArrow"));
                // A drag of zero length is a tap.
                play.Do("wait 0.5", "drag 640 300 640 300");
                Assert.Equal("bowlingQualityMeter: active", Runner.Show("bowlingQualityMeter"));
                play.Do("wait 0.3", "drag 640 300 640 300");
                Assert.Equal("qualityText: Slow Ball", Runner.Show("qualityText"));
                play.Do("wait 2");
                Assert.True(RunTimeData.instance.Ball.Delivered);
                for (int f = 0; f < 30 * 30 && RunTimeData.instance.Ball.Delivered; f++) play.Runner.Frame();
                // A ball the bot has batted leaves a mark on the board.
                Assert.NotEqual("ballText0: ", Runner.Show("ballText0"));
            }
        }

        // Lets a bowled ball go by: waits for its delivery, then for the next ball.
        static void Leave(Play play)
        {
            // The first loop waits for the delivery, the second for the ball to finish; each stops
            // after 900 frames.
            for (int f = 0; f < 30 * 30 && !RunTimeData.instance.Ball.Delivered; f++) play.Runner.Frame();
            for (int f = 0; f < 30 * 30 && RunTimeData.instance.Ball.Delivered; f++) play.Runner.Frame();
        }
    }
}
