/*
 * Builds a challenge-event request whose event key is fixed to "gameRoom" in the constructor.
 * Callers chain the setters for challenge instance, game area and tournament flag, each of which
 * writes one field and returns the same object, before sending. The server reply is wrapped as a
 * LogChallengeEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_gameRoom : GSTypedRequest<LogChallengeEventRequest_gameRoom, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_gameRoom() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "gameRoom");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_gameRoom SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_gameRoom Set_gameArea(string value)
		{
			request.AddString("gameArea", value);
			return this;
		}
		
		/// <summary>
		/// The tournament flag is sent as a string, not a bool, so a caller holding a boolean must
		/// turn it into text first.
		/// </summary>
		public LogChallengeEventRequest_gameRoom Set_isTournamentMatch(string value)
		{
			request.AddString("isTournamentMatch", value);
			return this;
		}

	}
}
