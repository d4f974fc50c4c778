/*
 * Builds an event request keyed "removeCurrentRunningGame" with no extra fields, unlike the add
 * request, which takes instance and opponent IDs. The reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_removeCurrentRunningGame : GSTypedRequest<LogEventRequest_removeCurrentRunningGame, LogEventResponse>
	{
		public LogEventRequest_removeCurrentRunningGame() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "removeCurrentRunningGame");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
