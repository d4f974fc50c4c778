/*
 * Builds an event request keyed "gameServerMiscData" with no extra fields, so it is ready to send
 * once constructed. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_gameServerMiscData : GSTypedRequest<LogEventRequest_gameServerMiscData, LogEventResponse>
	{
		public LogEventRequest_gameServerMiscData() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "gameServerMiscData");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
