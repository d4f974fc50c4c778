/*
 * Builds a GameSparks LogChallengeEventRequest whose eventKey is fixed to "sendFriendRequest" at
 * construction. Callers chain SetChallengeInstanceId and Set_friendID; each adds a string field to
 * the request and returns the same instance. BuildResponse wraps the reply as a
 * LogChallengeEventResponse.
 */
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Types;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_sendFriendRequest : GSTypedRequest<LogChallengeEventRequest_sendFriendRequest, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_sendFriendRequest() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "sendFriendRequest");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The raw reply is cast to GSData so the typed response can wrap it.
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_sendFriendRequest SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_sendFriendRequest Set_friendID(string value)
		{
			request.AddString("friendID", value);
			return this;
		}

	}
}
