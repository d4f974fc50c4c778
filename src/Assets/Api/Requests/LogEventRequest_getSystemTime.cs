/*
 * Builds an event request keyed "getSystemTime" with no extra fields, ready to send once
 * constructed. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_getSystemTime : GSTypedRequest<LogEventRequest_getSystemTime, LogEventResponse>
	{
		public LogEventRequest_getSystemTime() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "getSystemTime");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
