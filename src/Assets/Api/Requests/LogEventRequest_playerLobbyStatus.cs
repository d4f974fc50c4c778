/*
 * Builds an event request keyed "playerLobbyStatus" whose one field, lobbyStatus, is an int added
 * with AddNumber, so it travels as a number rather than as text. The reply becomes a
 * LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_playerLobbyStatus : GSTypedRequest<LogEventRequest_playerLobbyStatus, LogEventResponse>
	{
		public LogEventRequest_playerLobbyStatus() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "playerLobbyStatus");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_playerLobbyStatus Set_lobbyStatus(int value)
		{
			request.AddNumber("lobbyStatus", value);
			return this;
		}

	}
}
