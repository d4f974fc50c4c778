/*
 * Builds an event request keyed "getTournamentByID" that carries one string field, tournamentID,
 * set through a chained setter. The reply is cast to GSData and wrapped in a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_getTournamentByID : GSTypedRequest<LogEventRequest_getTournamentByID, LogEventResponse>
	{
		public LogEventRequest_getTournamentByID() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "getTournamentByID");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_getTournamentByID Set_tournamentID(string value)
		{
			request.AddString("tournamentID", value);
			return this;
		}

	}
}
