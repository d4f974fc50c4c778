/*
 * Builds an event request keyed "userReportingPanel" whose single field, userData, is a nested
 * GSRequestData object added with AddObject rather than as text. The reply becomes a
 * LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_userReportingPanel : GSTypedRequest<LogEventRequest_userReportingPanel, LogEventResponse>
	{
		public LogEventRequest_userReportingPanel() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "userReportingPanel");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_userReportingPanel Set_userData(GSRequestData value)
		{
			request.AddObject("userData", value);
			return this;
		}

	}
}
