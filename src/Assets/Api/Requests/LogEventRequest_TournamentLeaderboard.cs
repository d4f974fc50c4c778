/*
 * Sends the same single TROPHY_NUMBER field as the TL_2 request, but under the event key
 * "TournamentLeaderboard". The constructor fixes the key, the chained setter adds the number, and
 * BuildResponse wraps the reply as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_TournamentLeaderboard : GSTypedRequest<LogEventRequest_TournamentLeaderboard, LogEventResponse>
	{
		public LogEventRequest_TournamentLeaderboard() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "TournamentLeaderboard");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_TournamentLeaderboard Set_TROPHY_NUMBER(int value)
		{
			request.AddNumber("TROPHY_NUMBER", value);
			return this;
		}

	}
}
