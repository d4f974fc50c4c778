/*
 * Running innings tallies: balls played, runs scored, target, total balls and wickets fallen.
 */
namespace Minigame
{
    public class InningsInfo
    {
        public int ballPlayed;
        public int runCompleted;
        public int target;
        public int totalBall;
        public int wicketGone;
    }
}
