/*
 * Builds an event request keyed "saveLeagueData" whose single field, leagueData, is a nested
 * GSRequestData object added with AddObject. The reply becomes a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_saveLeagueData : GSTypedRequest<LogEventRequest_saveLeagueData, LogEventResponse>
	{
		public LogEventRequest_saveLeagueData() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "saveLeagueData");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_saveLeagueData Set_leagueData(GSRequestData value)
		{
			request.AddObject("leagueData", value);
			return this;
		}

	}
}
