/*
 * Builds an event request keyed "arenaName" that holds an arena name and an opponent ID. The
 * constructor fixes the key, the two chained setters add the string fields, and BuildResponse
 * wraps the server reply as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_arenaName : GSTypedRequest<LogEventRequest_arenaName, LogEventResponse>
	{
		public LogEventRequest_arenaName() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "arenaName");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_arenaName Set_arenaName(string value)
		{
			request.AddString("arenaName", value);
			return this;
		}
		
		public LogEventRequest_arenaName Set_opponentID(string value)
		{
			request.AddString("opponentID", value);
			return this;
		}

	}
}
