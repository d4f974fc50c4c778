/*
 * Builds an event request keyed "versionChecking" with no extra fields, so it can be sent straight
 * after construction. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_versionChecking : GSTypedRequest<LogEventRequest_versionChecking, LogEventResponse>
	{
		public LogEventRequest_versionChecking() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "versionChecking");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
