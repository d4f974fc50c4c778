/*
 * Builds an event request keyed "firebaseKey" that carries two strings, keyVal and opponentId,
 * through chained setters. The field here is spelled "opponentId", while other requests use
 * "opponentID", so the two spellings are distinct keys in the request body.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_firebaseKey : GSTypedRequest<LogEventRequest_firebaseKey, LogEventResponse>
	{
		public LogEventRequest_firebaseKey() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "firebaseKey");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_firebaseKey Set_keyVal(string value)
		{
			request.AddString("keyVal", value);
			return this;
		}
		
		public LogEventRequest_firebaseKey Set_opponentId(string value)
		{
			request.AddString("opponentId", value);
			return this;
		}

	}
}
