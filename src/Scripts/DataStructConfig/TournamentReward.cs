/*
 * Pairs a reward with a PercentageRatio range.
 */
namespace GoliTournament
{
    [System.Serializable]
    public struct TournamentReward
    {
        public PercentageRatio percentageRatio;
        public Reward reward;
    }
}
