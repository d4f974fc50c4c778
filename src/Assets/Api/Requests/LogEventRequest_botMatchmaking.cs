/*
 * Builds an event request keyed "botMatchmaking" with one string field, challengeInstanceID, which
 * is set through a chained setter. The reply object is cast to GSData and wrapped in a
 * LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_botMatchmaking : GSTypedRequest<LogEventRequest_botMatchmaking, LogEventResponse>
	{
		public LogEventRequest_botMatchmaking() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "botMatchmaking");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_botMatchmaking Set_challengeInstanceID(string value)
		{
			request.AddString("challengeInstanceID", value);
			return this;
		}

	}
}
