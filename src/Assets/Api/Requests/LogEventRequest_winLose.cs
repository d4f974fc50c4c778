/*
 * Builds an event request keyed "winLose" that carries an instanceId string and a nested winLose
 * object. The object field is added with AddObject, so its structure is kept intact; the reply
 * becomes a LogEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_winLose : GSTypedRequest<LogEventRequest_winLose, LogEventResponse>
	{
		public LogEventRequest_winLose() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "winLose");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_winLose Set_instanceId(string value)
		{
			request.AddString("instanceId", value);
			return this;
		}
		
		public LogEventRequest_winLose Set_winLose(GSRequestData value)
		{
			request.AddObject("winLose", value);
			return this;
		}

	}
}
