/*
 * Builds an event request keyed "getTournament" that takes no parameters, so it can be sent right
 * after construction. The reply becomes a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_getTournament : GSTypedRequest<LogEventRequest_getTournament, LogEventResponse>
	{
		public LogEventRequest_getTournament() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "getTournament");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
