/*
 * Builds an event request keyed "globalChatting" that carries a single chatMessage string, set
 * through a chained setter with no length or content checks here. The reply is wrapped as a
 * LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_globalChatting : GSTypedRequest<LogEventRequest_globalChatting, LogEventResponse>
	{
		public LogEventRequest_globalChatting() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "globalChatting");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_globalChatting Set_chatMessage(string value)
		{
			request.AddString("chatMessage", value);
			return this;
		}

	}
}
