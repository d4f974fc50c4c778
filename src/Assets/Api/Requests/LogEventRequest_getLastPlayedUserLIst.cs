/*
 * Sends a GameSparks log event keyed "getLastPlayedUserLIst" and wraps the server's reply as a
 * LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_getLastPlayedUserLIst : GSTypedRequest<LogEventRequest_getLastPlayedUserLIst, LogEventResponse>
	{
		public LogEventRequest_getLastPlayedUserLIst() : 
				base("LogEventRequest")
		{
			// The eventKey picks the server-side event; the request carries no other attributes.
			request.AddString("eventKey", "getLastPlayedUserLIst");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
