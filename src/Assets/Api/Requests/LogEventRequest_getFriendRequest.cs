/*
 * Builds an event request keyed "getFriendRequest" with no extra fields, so it is ready to send
 * once constructed. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_getFriendRequest : GSTypedRequest<LogEventRequest_getFriendRequest, LogEventResponse>
	{
		public LogEventRequest_getFriendRequest() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "getFriendRequest");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
