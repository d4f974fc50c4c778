// Stand-in for the GameSparks SDK (GameSparks.Core): typed requests, sent to GSServer, and typed responses.
using System;
using System.Collections.Generic;

namespace GameSparks.Core
{
	public abstract class GSTypedRequest<TRequest, TResponse> where TRequest : GSTypedRequest<TRequest, TResponse> where TResponse : GSTypedResponse
	{
		protected GSRequestData request = new GSRequestData();

		protected GSTypedRequest(string requestType) { request.AddString("@class", "." + requestType); }

		protected abstract GSTypedResponse BuildResponse(GSObject response);

		public void Send(Action<TResponse> callback)
		{
			// Unlike the SDK, which sends to the GameSparks service, this goes to the in-process
			// GSServer, which answers on the next frame.
			GSServer.Send(request, response => callback?.Invoke((TResponse)BuildResponse(response)));
		}
	}

	public class GSTypedResponse
	{
		protected GSData response;

		public GSTypedResponse(GSData response) { this.response = response; }

		public GSData BaseData => response;
		public bool HasErrors => response.Has("error");
		public GSData Errors => response.GetGSData("error");
		public GSData ScriptData => response.GetGSData("scriptData");

		protected List<T> ListOf<T>(string name, Func<GSData, T> make) => (response.GetGSDataList(name) ?? new List<GSData>()).ConvertAll(d => make(d));
	}
}
