/*
 * Builds an event request keyed "privateChatting" that carries a chatMessage string and a target
 * userID string. Each setter adds one field and returns the same instance for chaining, and the
 * reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_privateChatting : GSTypedRequest<LogEventRequest_privateChatting, LogEventResponse>
	{
		public LogEventRequest_privateChatting() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "privateChatting");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_privateChatting Set_chatMessage(string value)
		{
			request.AddString("chatMessage", value);
			return this;
		}
		
		public LogEventRequest_privateChatting Set_userID(string value)
		{
			request.AddString("userID", value);
			return this;
		}

	}
}
