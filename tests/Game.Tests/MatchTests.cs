// The quick match played by sling drags to its end panel; the field's rules: a zone's runs, the stumps'
// collider, the sling camera's raycast.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MatchTests
    {
        // MainMenu's quick play; each ball is played by a drag on the sling as it nears the batsman.
        static Play QuickMatch(bool play)
        {
            Play game = HomeTests.Home();
            // A fixed seed keeps the bowled balls the same on every run.
            Random.InitState(3);
            game.Do("click playButton", "wait 2", "click akhoniKhelun", "wait 1");
            // At most 3000 frames, so a stuck match cannot hang the test. With play false the loop
            // is skipped and the field is left waiting.
            for (int frames = 0; play && frames < 3000 && game.Scene == "FieldSetUpSinglePlayer"; frames++)
            {
                GameObject ball = GameObject.Find("ball");
                // The sling is dragged only once phaseTwo exists and the ball has reached x 1.8.
                // Otherwise one frame is run.
                if (Runner.Find("phaseTwo") != null && ball != null && ball.transform.position.x >= 1.8f) game.Do("drag 640 464 540 300");
                else game.Runner.Frame();
            }
            return game;
        }

        [Fact]
        public void AQuickMatchOfSixBallsPlayedBySlingEndsInTheMatchEnd()
        {
            using (Play play = QuickMatch(true))
            {
                Assert.Equal("MatchEndScene", play.Scene);
                EndPanelInfo info = GameController.Controller().GetEndPanelInfo();
                Assert.Equal(6, info.runPerBall.Length);
                Assert.Contains("Scene loaded: FieldSetUpSinglePlayer", play.Log());
            }
        }

        // The quick match loads and ends without an exception; its end pays 300 coins, its panel counts each ball's
        // coins (10 a run), and quit goes home.
        [Fact]
        public void TheQuickMatchEndPaysItsCoinsAndQuitsHome()
        {
            using (Play play = QuickMatch(true))
            {
                int coins = GameController.Controller().DataManager.GamePlayer.Inventroy.Coin;
                play.Do("wait 4");
                Assert.Equal("endPanelSinglePlayer: active", Runner.Show("endPanelSinglePlayer"));
                Assert.Equal(coins + 300, GameController.Controller().DataManager.GamePlayer.Inventroy.Coin);
                int[] runs = GameController.Controller().GetEndPanelInfo().runPerBall;
                Assert.Contains(runs, run => run > 0);
                for (int i = 0; i < 6; i++)
                    Assert.Equal((System.Math.Max(runs[i], 0) * 10).ToString(), Object.FindObjectOfType<EndPanelSinglePlayer>().scoreItem[i].onlyCoinText.text);
                // Only the log after the field loads is checked, so earlier scenes' messages do
                // not count.
                Assert.DoesNotContain("Exception", play.Log().Substring(play.Log().IndexOf("Scene loaded: FieldSetUpSinglePlayer")));
                play.Do("click quitButton", "wait 2");
                Assert.Equal("HomeScene", play.Scene);
            }
        }

        [Fact]
        public void TheFieldsZonesStumpsAndSlingAnswerTheBall()
        {
            using (Play play = QuickMatch(false))
            {
                Camera sling = GameObject.Find("slingShotCamera").GetComponent<Camera>();
                Assert.True(Physics.Raycast(sling.ScreenPointToRay(new Vector3(640f, 360f, 0f)), out RaycastHit aim));
                Assert.Equal("slingCollider", aim.collider.name);
                // The centre ray meets slingCollider face on, 299.2 units away to two decimals.
                Assert.Equal(new Vector3(0f, 0f, -1f), aim.normal);
                Assert.Equal(299.2f, aim.distance, 2);

                // A hit ball that flies over the street's side wall is a six, past the boundary.
                Ball ball = GameObject.Find("ball").GetComponent<Ball>();
                Rigidbody body = ball.RigidBody;
                play.Do("wait 0.1");
                // The ball is made dynamic, detached, and flagged hit and live, so physics moves
                // it and scoring counts it.
                body.isKinematic = false;
                ball.transform.SetParent(null);
                ball.IsHit = true;
                ball.IsDead = false;
                ball.transform.position = new Vector3(0f, 6f, 4f);
                body.velocity = new Vector3(0f, 0f, 20f);
                play.Do("wait 0.3");
                Assert.Equal(6, ball.ScoreThisBall);
                Assert.True(ball.IsDead && ball.HasCrossedBoundary);

                // A ball thrown at the stumps breaks them through ColisionDetection.
                StampController stumps = GameObject.Find("stamps").GetComponent<StampController>();
                // isKinematic is cleared again before the throw at the stumps.
                ball.transform.position = new Vector3(4f, 0.3f, 0.06f);
                body.isKinematic = false;
                body.velocity = new Vector3(15f, 0f, 0f);
                play.Do("wait 0.3");
                Assert.True(stumps.StampBroken);
            }
        }
    }
}
