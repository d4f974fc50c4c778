/*
 * Serializable tournament record: id, name, end date as text, an active flag and its rewards.
 */
using System.Collections.Generic;

namespace GoliTournament
{
    [System.Serializable]
    public struct Tournament
    {
        public string _id;
        public string tournamentName;
        public string endDate;
        public bool isActive;
        public List<TournamentReward> tournamentRewardList;
    }
}
