/*
 * Builds an event request keyed "playerOutOfFocus" that carries two strings, opponentID and
 * playerStatus. Each setter writes its field into the request body and returns this, so both can
 * be chained before sending; the reply becomes a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_playerOutOfFocus : GSTypedRequest<LogEventRequest_playerOutOfFocus, LogEventResponse>
	{
		public LogEventRequest_playerOutOfFocus() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "playerOutOfFocus");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_playerOutOfFocus Set_opponentID(string value)
		{
			request.AddString("opponentID", value);
			return this;
		}
		
		public LogEventRequest_playerOutOfFocus Set_playerStatus(string value)
		{
			request.AddString("playerStatus", value);
			return this;
		}

	}
}
