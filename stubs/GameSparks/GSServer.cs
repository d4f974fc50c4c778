// Stand-in for the game's GameSparks server: an in-process server that answers each request on the next frame and,
// like a server, keeps what the game sends it: its records stand in gameServer.json in the GAME_DATA folder, beside
// the server's own data that its operators would set (the misc record, a tournament).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
		static string playerId;

		static string RecordsFile => Path.Combine(Application.persistentDataPath, "gameServer.json");

		// The server's records: players by id, the misc record and the tournament its operators set.
		static JObject Records()
		{
			JObject records = File.Exists(RecordsFile) ? GSData.Parse(File.ReadAllText(RecordsFile)) : new JObject();
			if (!(records["players"] is JObject)) records["players"] = new JObject();
			if (!(records["misc"] is JObject)) records["misc"] = new JObject { ["grandTournamentData"] = new JObject { ["isGrandTournamentOn"] = false, ["isBrandPromotionGoing"] = false } };
			return records;
		}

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
				// Once a test sets NextErrors, just the next request fails, with those errors
				// under error, and then the field is cleared.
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
					// Unlike the GameSparks service, this accepts any access token or password;
					// the id comes from the request's deviceId, or else from this machine's
					// DeviceId.
					r["userId"] = playerId = "player-" + (request.GetString("deviceId") ?? DeviceId);
					r["displayName"] = request.GetString("displayName");
					break;
				case ".ListGameFriendsRequest":
					r["scriptData"] = Event("showGollyFriends", request.data);
					break;
				case ".ListInviteFriendsRequest":
					r["friends"] = new JArray();
					break;
				// Challenge lists, invitable friends and leaderboards always come back empty here,
				// where the service would return its stored entries.
				case ".ListChallengeRequest":
					r["challengeInstances"] = new JArray();
					break;
				case ".LeaderboardDataRequest":
				case ".AroundMeLeaderboardRequest":
					r["data"] = new JArray();
					break;
				case ".LogEventRequest":
					r["scriptData"] = Event(request.GetString("eventKey"), request.data);
					break;
			}
			return new GSObject(r);
		}

		// The events whose answers the game reads, in the shape its parsers cut out of ScriptData.JSON.
		static JObject Event(string key, JObject request)
		{
			JObject records = Records();
			JObject players = (JObject)records["players"];
			switch (key)
			{
				case "gamePlayerSave":
					players[playerId] = request["gamePlayerData"];
					File.WriteAllText(RecordsFile, records.ToString());
					return new JObject();
				case "playerInfo":
					JToken record = players[(string)request["detailsId"] ?? ""];
					return new JObject { ["info"] = record == null ? new JArray() : new JArray(record) };
				case "gameServerMiscData":
					return new JObject { ["misc"] = new JArray(records["misc"]) };
				case "getTournament":
					return new JObject { ["tournamentData"] = records["tournament"] ?? new JObject() };
				case "getTournamentByID":
					bool same = records["tournament"] != null && (string)records["tournament"]["_id"] == (string)request["tournamentID"];
					return new JObject { ["tournamentData"] = same ? records["tournament"] : new JObject() };
				case "globalChatting":
					// Passed on to the players online: here the signed-in player, with the sender's kept record.
					PostScriptMessage("globalChatMessage", new GSRequestData().AddString("message", (string)request["chatMessage"]).AddObject("playerData", new GSData((JObject)players[playerId])));
					return new JObject();
				case "versionChecking":
					return new JObject { ["version"] = "1.0" };
				case "checkPhoneNumber":
					return new JObject { ["isRegistered"] = players.Properties().Any(p => (string)p.Value["phoneNumber"] == (string)request["phoneNumber"]) };
				case "showGollyFriends":
				case "getLastPlayedUserLIst":
				case "getFriendRequest":
					return new JObject { ["FriendDetails"] = new JObject { ["list"] = new JArray() } };
			}
			return new JObject();
		}
	}
}
