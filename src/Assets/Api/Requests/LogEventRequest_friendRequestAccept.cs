/*
 * Builds an event request keyed "friendRequestAccept" with one string field, friendID. The
 * constructor fixes the key, the chained setter adds the ID, and the reply is wrapped in a
 * LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_friendRequestAccept : GSTypedRequest<LogEventRequest_friendRequestAccept, LogEventResponse>
	{
		public LogEventRequest_friendRequestAccept() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "friendRequestAccept");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_friendRequestAccept Set_friendID(string value)
		{
			request.AddString("friendID", value);
			return this;
		}

	}
}
