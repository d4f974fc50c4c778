/*
 * Builds an event request keyed "friendRequestDecline" with the same single friendID string field
 * as the accept request. Only the event key differs, and the reply is wrapped in a
 * LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_friendRequestDecline : GSTypedRequest<LogEventRequest_friendRequestDecline, LogEventResponse>
	{
		public LogEventRequest_friendRequestDecline() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "friendRequestDecline");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_friendRequestDecline Set_friendID(string value)
		{
			request.AddString("friendID", value);
			return this;
		}

	}
}
