/*
 * Builds an event request keyed "deleteChallenge" that takes no parameters, so it can be sent
 * right after construction. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_deleteChallenge : GSTypedRequest<LogEventRequest_deleteChallenge, LogEventResponse>
	{
		public LogEventRequest_deleteChallenge() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "deleteChallenge");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
