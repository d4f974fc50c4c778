// Stand-in for the GameSparks SDK (GameSparks.Api.Messages): server messages, each delivered to its static Listener (GSServer.PostMessage).
using System;
using GameSparks.Api.Types;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
	public class ScriptMessage : GSTypedResponse
	{
		/// <summary>
		/// Called on the next frame after GSServer.PostMessage, which the stub server itself calls
		/// for global chat, instead of the GameSparks service pushing messages.
		/// </summary>
		public static Action<ScriptMessage> Listener;
		public ScriptMessage(GSData data) : base(data) { }
		public string ExtCode => response.GetString("extCode");
		public GSData Data => response.GetGSData("data");
	}

	public class ChallengeStartedMessage : GSTypedResponse
	{
		public static Action<ChallengeStartedMessage> Listener;
		public ChallengeStartedMessage(GSData data) : base(data) { }
		public Challenge Challenge => new Challenge(response.GetGSData("challenge"));
	}

	public class ChallengeTurnTakenMessage : GSTypedResponse
	{
		public static Action<ChallengeTurnTakenMessage> Listener;
		public ChallengeTurnTakenMessage(GSData data) : base(data) { }
		public Challenge Challenge => new Challenge(response.GetGSData("challenge"));
	}

	public class ChallengeDrawnMessage : GSTypedResponse
	{
		public static Action<ChallengeDrawnMessage> Listener;
		public ChallengeDrawnMessage(GSData data) : base(data) { }
	}

	public class ChallengeIssuedMessage : GSTypedResponse
	{
		public static Action<ChallengeIssuedMessage> Listener;
		public ChallengeIssuedMessage(GSData data) : base(data) { }
		public Challenge Challenge => new Challenge(response.GetGSData("challenge"));
	}

	public class NewHighScoreMessage : GSTypedResponse
	{
		public static Action<NewHighScoreMessage> Listener;
		public NewHighScoreMessage(GSData data) : base(data) { }
		public LeaderboardData LeaderboardData => new LeaderboardData(response.GetGSData("leaderboardData"));
	}
}
