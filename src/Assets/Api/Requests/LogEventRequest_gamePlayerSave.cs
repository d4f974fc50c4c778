/*
 * Builds an event request keyed "gamePlayerSave" whose one field, gamePlayerData, is a nested
 * GSRequestData added with AddObject rather than as a string, so structured save data travels as
 * one object.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogEventRequest_gamePlayerSave : GSTypedRequest<LogEventRequest_gamePlayerSave, LogEventResponse>
	{
		public LogEventRequest_gamePlayerSave() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "gamePlayerSave");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_gamePlayerSave Set_gamePlayerData(GSRequestData value)
		{
			request.AddObject("gamePlayerData", value);
			return this;
		}

	}
}
