/*
 * Builds a GameSparks LogEventRequest whose eventKey is fixed to "sendFriendRequest" by the
 * constructor. Set_friendID adds the friendID string and returns this, so calls can chain.
 * BuildResponse wraps the reply as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_sendFriendRequest : GSTypedRequest<LogEventRequest_sendFriendRequest, LogEventResponse>
	{
		public LogEventRequest_sendFriendRequest() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "sendFriendRequest");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_sendFriendRequest Set_friendID(string value)
		{
			request.AddString("friendID", value);
			return this;
		}

	}
}
