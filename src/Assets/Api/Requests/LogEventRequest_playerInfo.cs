/*
 * Builds an event request keyed "playerInfo" with one string field, detailsId, set through a
 * chained setter. The reply object is cast to GSData and wrapped in a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_playerInfo : GSTypedRequest<LogEventRequest_playerInfo, LogEventResponse>
	{
		public LogEventRequest_playerInfo() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "playerInfo");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_playerInfo Set_detailsId(string value)
		{
			request.AddString("detailsId", value);
			return this;
		}

	}
}
