/*
 * Builds an event request keyed "deleteId" with no extra fields, so it is ready to send once
 * constructed. Its reply is wrapped as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_deleteId : GSTypedRequest<LogEventRequest_deleteId, LogEventResponse>
	{
		public LogEventRequest_deleteId() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "deleteId");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
