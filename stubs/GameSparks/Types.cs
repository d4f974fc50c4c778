// Stand-in for the GameSparks SDK (GameSparks.Api.Types): the challenge, player and leaderboard entries inside responses and messages.
using GameSparks.Core;

namespace GameSparks.Api.Types
{
	public class Challenge : GSTypedResponse
	{
		public Challenge(GSData data) : base(data) { }
		public string ChallengeId => response.GetString("challengeId");
		public string NextPlayer => response.GetString("nextPlayer");
		public PlayerDetail Challenger => new PlayerDetail(response.GetGSData("challenger"));
	}

	public class PlayerDetail : GSTypedResponse
	{
		public PlayerDetail(GSData data) : base(data) { }
		public string Id => response.GetString("id");
	}

	public class LeaderboardData : GSTypedResponse
	{
		public LeaderboardData(GSData data) : base(data) { }
		public string UserId => response.GetString("userId");
		public string UserName => response.GetString("userName");
		public long? Rank => response.GetLong("rank");
		public GSData ExternalIds => response.GetGSData("externalIds");
		public long? GetNumberValue(string name) => response.GetLong(name);
	}
}
