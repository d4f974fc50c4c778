/*
 * Input to the ball decision phase: AI and turn flags, plus the bowler and the batsman on strike.
 */
namespace Minigame
{
    public struct BallDecisionPhaseInput
    {
        public bool isAI;
        public bool isMyturn;
        public Bowler bowler;
        public Batsman strikerBatsman;
    }
}
