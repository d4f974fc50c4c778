/*
 * Builds an event request keyed "addCurrentRunningGame" that carries an instance ID and an
 * opponent ID as strings. Both setters write into the request body held by the base class and
 * return this, so they can be chained before sending; the reply becomes a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_addCurrentRunningGame : GSTypedRequest<LogEventRequest_addCurrentRunningGame, LogEventResponse>
	{
		public LogEventRequest_addCurrentRunningGame() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "addCurrentRunningGame");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_addCurrentRunningGame Set_instanceID(string value)
		{
			request.AddString("instanceID", value);
			return this;
		}
		
		public LogEventRequest_addCurrentRunningGame Set_opponentID(string value)
		{
			request.AddString("opponentID", value);
			return this;
		}

	}
}
