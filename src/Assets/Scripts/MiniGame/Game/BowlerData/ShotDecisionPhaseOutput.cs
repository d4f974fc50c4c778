/*
 * Wraps the ShotData that PhaseTwoSinglePlayer hands to ShotDecisionDone.
 */
namespace Minigame
{
    public struct ShotDecisionPhaseOutput
    {
        public ShotData shotData;
    }
}
