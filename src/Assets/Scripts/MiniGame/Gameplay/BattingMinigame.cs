/*
 * Callbacks a batting minigame exposes to its phases: the ball decision (played or spectated), the
 * shot decision, phase-three results and appeals, and sending a batsman back to the pavilion.
 */
using Minigame;

public interface BattingMinigame
{
    void BallDecisionDone(BallDecisionPhaseOutput ballDecision);
    void BallDecisionDoneSpectate(BallDecisionPhaseOutput ballDecision);
    void ShotDecisionDone(ShotDecisionPhaseOutput shotDecision);
    void PhaseThreeCompleted(PhaseThreeOutput output);
    void PhaseThreeCompletedAppealing(PhaseThreeAppealing appealOutput);
    void SendBatsmanToPavilion(PhaseThreeOutput output);
}
