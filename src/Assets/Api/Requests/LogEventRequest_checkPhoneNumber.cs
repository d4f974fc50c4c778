/*
 * Builds an event request keyed "checkPhoneNumber" that carries a single phoneNumber string,
 * passed on exactly as given with no formatting or checks here. The reply is wrapped as a
 * LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_checkPhoneNumber : GSTypedRequest<LogEventRequest_checkPhoneNumber, LogEventResponse>
	{
		public LogEventRequest_checkPhoneNumber() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "checkPhoneNumber");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_checkPhoneNumber Set_phoneNumber(string value)
		{
			request.AddString("phoneNumber", value);
			return this;
		}

	}
}
