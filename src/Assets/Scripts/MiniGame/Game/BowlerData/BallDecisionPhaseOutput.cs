/*
 * Result of the ball decision phase: the chosen BallData, with no-ball and turn flags.
 */
namespace Minigame
{
    public struct BallDecisionPhaseOutput
    {
        public BallData ballData;
        public bool isNoBall;
        public bool isMyturn;
    }
}
