/*
 * Builds a plain event request keyed "gameRoom" with the string fields gameArea and
 * isTournamentMatch. Unlike LogChallengeEventRequest_gameRoom, it uses the LogEventRequest type
 * and carries no challenge instance ID, and its reply is a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_gameRoom : GSTypedRequest<LogEventRequest_gameRoom, LogEventResponse>
	{
		public LogEventRequest_gameRoom() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "gameRoom");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_gameRoom Set_gameArea(string value)
		{
			request.AddString("gameArea", value);
			return this;
		}
		
		public LogEventRequest_gameRoom Set_isTournamentMatch(string value)
		{
			request.AddString("isTournamentMatch", value);
			return this;
		}

	}
}
