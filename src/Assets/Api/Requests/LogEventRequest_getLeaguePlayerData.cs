/*
 * Builds an event request keyed "getLeaguePlayerData" that takes no parameters, so it can be sent
 * straight after construction. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_getLeaguePlayerData : GSTypedRequest<LogEventRequest_getLeaguePlayerData, LogEventResponse>
	{
		public LogEventRequest_getLeaguePlayerData() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "getLeaguePlayerData");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
