// Stand-in for the game's GameSparks server: a fresh in-process server with no data of its own that answers each request on the next frame.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using GameSparks.Api.Messages;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameSparks.Core
{
	public static class GSServer
	{
		public static readonly string DeviceId = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).Substring(0, 16).ToLowerInvariant();
		public static readonly List<GSData> Sent = new List<GSData>();
		public static GSData NextErrors;

		static readonly Dictionary<string, Action<GSData>> listeners = new Dictionary<string, Action<GSData>>
		{
			["ScriptMessage"] = d => ScriptMessage.Listener?.Invoke(new ScriptMessage(d)),
			["ChallengeStartedMessage"] = d => ChallengeStartedMessage.Listener?.Invoke(new ChallengeStartedMessage(d)),
			["ChallengeTurnTakenMessage"] = d => ChallengeTurnTakenMessage.Listener?.Invoke(new ChallengeTurnTakenMessage(d)),
			["ChallengeDrawnMessage"] = d => ChallengeDrawnMessage.Listener?.Invoke(new ChallengeDrawnMessage(d)),
			["ChallengeIssuedMessage"] = d => ChallengeIssuedMessage.Listener?.Invoke(new ChallengeIssuedMessage(d)),
			["NewHighScoreMessage"] = d => NewHighScoreMessage.Listener?.Invoke(new NewHighScoreMessage(d)),
		};

		public static void PostMessage(string messageType, GSData message)
		{
			Action<GSData> deliver = listeners[messageType];
			EngineLoop.Post(() => deliver(message));
		}

		public static void PostScriptMessage(string extCode, GSData data)
		{
			PostMessage("ScriptMessage", new GSRequestData().AddString("extCode", extCode).AddObject("data", data));
		}

		internal static void Send(GSRequestData request, Action<GSObject> answer)
		{
			Sent.Add(request);
			GSObject response = Answer(request);
			EngineLoop.Post(() => answer(response));
		}

		static GSObject Answer(GSData request)
		{
			if (NextErrors != null)
			{
				JObject failed = new JObject { ["error"] = NextErrors.data.DeepClone() };
				NextErrors = null;
				return new GSObject(failed);
			}
			JObject r = new JObject { ["scriptData"] = new JObject() };
			switch (request.GetString("@class"))
			{
				case ".DeviceAuthenticationRequest":
				case ".FacebookConnectRequest":
				case ".RegistrationRequest":
					r["userId"] = "player-" + (request.GetString("deviceId") ?? DeviceId);
					r["displayName"] = request.GetString("displayName");
					break;
				case ".ListGameFriendsRequest":
				case ".ListInviteFriendsRequest":
					r["friends"] = new JArray();
					break;
				case ".ListChallengeRequest":
					r["challengeInstances"] = new JArray();
					break;
				case ".LeaderboardDataRequest":
				case ".AroundMeLeaderboardRequest":
					r["data"] = new JArray();
					break;
			}
			return new GSObject(r);
		}
	}
}
