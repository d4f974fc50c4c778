/*
 * Sends a GameSparks log event keyed "showGollyFriends", with no extra attributes, and wraps the
 * reply as a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_showGollyFriends : GSTypedRequest<LogEventRequest_showGollyFriends, LogEventResponse>
	{
		public LogEventRequest_showGollyFriends() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "showGollyFriends");
		}

		/// <summary>
		/// Casts the raw GSObject to GSData so callers get a typed LogEventResponse.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

	}
}
