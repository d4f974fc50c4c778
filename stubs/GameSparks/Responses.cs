// Stand-in for the GameSparks SDK (GameSparks.Api.Responses): the typed responses, read from the server's JSON.
using System.Collections.Generic;
using GameSparks.Api.Types;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class LogEventResponse : GSTypedResponse { public LogEventResponse(GSData data) : base(data) { } }
	public class LogChallengeEventResponse : GSTypedResponse { public LogChallengeEventResponse(GSData data) : base(data) { } }
	public class CreateChallengeResponse : GSTypedResponse { public CreateChallengeResponse(GSData data) : base(data) { } }
	public class AcceptChallengeResponse : GSTypedResponse { public AcceptChallengeResponse(GSData data) : base(data) { } }
	public class WithdrawChallengeResponse : GSTypedResponse { public WithdrawChallengeResponse(GSData data) : base(data) { } }
	public class ListGameFriendsResponse : GSTypedResponse { public ListGameFriendsResponse(GSData data) : base(data) { } }
	/// <summary>
	/// GSServer answers this request with only an empty scriptData, so no leaderboard entries
	/// arrive here as they would from the service.
	/// </summary>
	public class GetLeaderboardEntriesResponse : GSTypedResponse { public GetLeaderboardEntriesResponse(GSData data) : base(data) { } }

	public class AuthenticationResponse : GSTypedResponse
	{
		public AuthenticationResponse(GSData data) : base(data) { }
		public string UserId => response.GetString("userId");
		public string DisplayName => response.GetString("displayName");
	}

	public class RegistrationResponse : AuthenticationResponse { public RegistrationResponse(GSData data) : base(data) { } }

	public class ListInviteFriendsResponse : GSTypedResponse
	{
		public ListInviteFriendsResponse(GSData data) : base(data) { }
		public List<_InvitableFriend> Friends => ListOf("friends", d => new _InvitableFriend(d));
		public class _InvitableFriend : GSTypedResponse { public _InvitableFriend(GSData data) : base(data) { } }
	}

	public class ListChallengeResponse : GSTypedResponse
	{
		public ListChallengeResponse(GSData data) : base(data) { }
		public List<_Challenge> ChallengeInstances => ListOf("challengeInstances", d => new _Challenge(d));
		public class _Challenge : Challenge { public _Challenge(GSData data) : base(data) { } }
	}

	public class LeaderboardDataResponse : GSTypedResponse
	{
		public LeaderboardDataResponse(GSData data) : base(data) { }
		public List<_LeaderboardData> Data => ListOf("data", d => new _LeaderboardData(d));
		public class _LeaderboardData : LeaderboardData { public _LeaderboardData(GSData data) : base(data) { } }
	}

	public class AroundMeLeaderboardResponse : LeaderboardDataResponse { public AroundMeLeaderboardResponse(GSData data) : base(data) { } }
}
