// Stand-in for the GameSparks SDK's responses: read-only views over the data the responder answered.
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public abstract class GSTypedResponse
    {
        protected readonly GSData response;

        protected GSTypedResponse(GSData _response)
        {
            response = _response ?? new GSData();
        }

        public IDictionary<string, object> BaseData => response.BaseData;

        public bool HasErrors => response.BaseData.ContainsKey("error");

        public GSData Errors => response.GetGSData("error");

        public GSData ScriptData => response.GetGSData("scriptData");

        public string JSONString => response.JSON;
    }

    public class LogEventResponse : GSTypedResponse
    {
        public LogEventResponse(GSData _response) : base(_response)
        {
        }
    }

    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData _response) : base(_response)
        {
        }

        public string UserId => response.GetString("userId");

        public string DisplayName => response.GetString("displayName");

        public bool? NewPlayer => response.GetBoolean("newPlayer");
    }
}
