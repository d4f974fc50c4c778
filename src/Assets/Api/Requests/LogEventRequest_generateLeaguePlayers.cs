/*
 * Builds an event request keyed "generateLeaguePlayers" that takes no parameters, so it can be
 * sent straight after construction. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_generateLeaguePlayers : GSTypedRequest<LogEventRequest_generateLeaguePlayers, LogEventResponse>
	{
		public LogEventRequest_generateLeaguePlayers() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "generateLeaguePlayers");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
