/*
 * Builds an event request keyed "sendChatMessage" that carries a numeric chatID, added with
 * AddNumber, and a string userID. The setters return this, so both can be chained, and the reply
 * is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_sendChatMessage : GSTypedRequest<LogEventRequest_sendChatMessage, LogEventResponse>
	{
		public LogEventRequest_sendChatMessage() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "sendChatMessage");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_sendChatMessage Set_chatID(int value)
		{
			request.AddNumber("chatID", value);
			return this;
		}
		
		public LogEventRequest_sendChatMessage Set_userID(string value)
		{
			request.AddString("userID", value);
			return this;
		}

	}
}
