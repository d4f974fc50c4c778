/*
 * Builds an event request with the fixed key "TL_2" that carries one numeric field, TROPHY_NUMBER,
 * and wraps the reply in a LogEventResponse. The setter returns the same instance, so calls can be
 * chained.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_TL_2 : GSTypedRequest<LogEventRequest_TL_2, LogEventResponse>
	{
		public LogEventRequest_TL_2() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "TL_2");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_TL_2 Set_TROPHY_NUMBER(int value)
		{
			request.AddNumber("TROPHY_NUMBER", value);
			return this;
		}

	}
}
