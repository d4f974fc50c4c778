/*
 * Input to the shot phase: AI, turn and no-ball flags, plus the delivery and the striker.
 */
namespace Minigame
{
    public struct ShotDecisionPhaseInput
    {
        public bool isAI;
        public bool isMyTurn;
        public bool isNoBall;
        public BallData ballData;
        public Batsman striker;
    }
}
