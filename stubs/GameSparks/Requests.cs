// Stand-in for the GameSparks SDK (GameSparks.Api.Requests): the standard requests the game sends.
using System;
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
	{
		public DeviceAuthenticationRequest() : base("DeviceAuthenticationRequest") { request.AddString("deviceId", GSServer.DeviceId); }
		protected override GSTypedResponse BuildResponse(GSObject response) => new AuthenticationResponse(response);
	}

	public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
	{
		public RegistrationRequest() : base("RegistrationRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new RegistrationResponse(response);
		public RegistrationRequest SetDisplayName(string displayName) { request.AddString("displayName", displayName); return this; }
		/// <summary>
		/// GSServer never checks this password or the user name, so every registration signs in as
		/// the same machine-based player.
		/// </summary>
		public RegistrationRequest SetPassword(string password) { request.AddString("password", password); return this; }
		public RegistrationRequest SetUserName(string userName) { request.AddString("userName", userName); return this; }
	}

	public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
	{
		public FacebookConnectRequest() : base("FacebookConnectRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new AuthenticationResponse(response);
		public FacebookConnectRequest SetAccessToken(string accessToken) { request.AddString("accessToken", accessToken); return this; }
		public FacebookConnectRequest SetDoNotLinkToCurrentPlayer(bool doNotLinkToCurrentPlayer) { request.AddBoolean("doNotLinkToCurrentPlayer", doNotLinkToCurrentPlayer); return this; }
		public FacebookConnectRequest SetSwitchIfPossible(bool switchIfPossible) { request.AddBoolean("switchIfPossible", switchIfPossible); return this; }
	}

	public class LeaderboardDataRequest : GSTypedRequest<LeaderboardDataRequest, LeaderboardDataResponse>
	{
		public LeaderboardDataRequest() : base("LeaderboardDataRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new LeaderboardDataResponse(response);
		public LeaderboardDataRequest SetLeaderboardShortCode(string leaderboardShortCode) { request.AddString("leaderboardShortCode", leaderboardShortCode); return this; }
		public LeaderboardDataRequest SetEntryCount(long entryCount) { request.AddNumber("entryCount", entryCount); return this; }
	}

	public class AroundMeLeaderboardRequest : GSTypedRequest<AroundMeLeaderboardRequest, AroundMeLeaderboardResponse>
	{
		public AroundMeLeaderboardRequest() : base("AroundMeLeaderboardRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new AroundMeLeaderboardResponse(response);
		public AroundMeLeaderboardRequest SetLeaderboardShortCode(string leaderboardShortCode) { request.AddString("leaderboardShortCode", leaderboardShortCode); return this; }
		public AroundMeLeaderboardRequest SetEntryCount(long entryCount) { request.AddNumber("entryCount", entryCount); return this; }
	}

	public class GetLeaderboardEntriesRequest : GSTypedRequest<GetLeaderboardEntriesRequest, GetLeaderboardEntriesResponse>
	{
		/// <summary>
		/// GSServer answers this request with only an empty scriptData and no leaderboard entries.
		/// </summary>
		public GetLeaderboardEntriesRequest() : base("GetLeaderboardEntriesRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new GetLeaderboardEntriesResponse(response);
		public GetLeaderboardEntriesRequest SetPlayer(string player) { request.AddString("player", player); return this; }
		public GetLeaderboardEntriesRequest SetLeaderboards(List<string> leaderboards) { request.AddStringList("leaderboards", leaderboards); return this; }
	}

	public class ListGameFriendsRequest : GSTypedRequest<ListGameFriendsRequest, ListGameFriendsResponse>
	{
		public ListGameFriendsRequest() : base("ListGameFriendsRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new ListGameFriendsResponse(response);
	}

	public class ListInviteFriendsRequest : GSTypedRequest<ListInviteFriendsRequest, ListInviteFriendsResponse>
	{
		public ListInviteFriendsRequest() : base("ListInviteFriendsRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new ListInviteFriendsResponse(response);
	}

	public class ListChallengeRequest : GSTypedRequest<ListChallengeRequest, ListChallengeResponse>
	{
		public ListChallengeRequest() : base("ListChallengeRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new ListChallengeResponse(response);
		public ListChallengeRequest SetShortCode(string shortCode) { request.AddString("shortCode", shortCode); return this; }
		public ListChallengeRequest SetState(string state) { request.AddString("state", state); return this; }
		public ListChallengeRequest SetEntryCount(long entryCount) { request.AddNumber("entryCount", entryCount); return this; }
	}

	public class CreateChallengeRequest : GSTypedRequest<CreateChallengeRequest, CreateChallengeResponse>
	{
		/// <summary>
		/// GSServer has no case for this request, so no challenge is created and the answer holds
		/// only an empty scriptData, unlike the GameSparks service.
		/// </summary>
		public CreateChallengeRequest() : base("CreateChallengeRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new CreateChallengeResponse(response);
		public CreateChallengeRequest SetChallengeShortCode(string challengeShortCode) { request.AddString("challengeShortCode", challengeShortCode); return this; }
		public CreateChallengeRequest SetUsersToChallenge(List<string> usersToChallenge) { request.AddStringList("usersToChallenge", usersToChallenge); return this; }
		public CreateChallengeRequest SetEndTime(DateTime endTime) { request.AddString("endTime", endTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ")); return this; }
		public CreateChallengeRequest SetChallengeMessage(string challengeMessage) { request.AddString("challengeMessage", challengeMessage); return this; }
	}

	public class AcceptChallengeRequest : GSTypedRequest<AcceptChallengeRequest, AcceptChallengeResponse>
	{
		/// <summary>
		/// GSServer keeps no challenges, so accepting one answers only an empty scriptData.
		/// </summary>
		public AcceptChallengeRequest() : base("AcceptChallengeRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new AcceptChallengeResponse(response);
		public AcceptChallengeRequest SetChallengeInstanceId(string challengeInstanceId) { request.AddString("challengeInstanceId", challengeInstanceId); return this; }
		public AcceptChallengeRequest SetMessage(string message) { request.AddString("message", message); return this; }
	}

	public class WithdrawChallengeRequest : GSTypedRequest<WithdrawChallengeRequest, WithdrawChallengeResponse>
	{
		/// <summary>
		/// GSServer keeps no challenges, so withdrawing one answers only an empty scriptData.
		/// </summary>
		public WithdrawChallengeRequest() : base("WithdrawChallengeRequest") { }
		protected override GSTypedResponse BuildResponse(GSObject response) => new WithdrawChallengeResponse(response);
		public WithdrawChallengeRequest SetChallengeInstanceId(string challengeInstanceId) { request.AddString("challengeInstanceId", challengeInstanceId); return this; }
	}
}
