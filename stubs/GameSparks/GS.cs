// Stand-in for the GameSparks SDK's connection: each request is answered at once by a responder the host or a test may set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameSparks.Core
{
    public static class GS
    {
        public static Func<GSData, GSData> Responder = Echo;

        public static readonly List<GSData> Requests = new List<GSData>();

        /// <summary>
        /// Always true in this stub, unlike the GameSparks SDK, where it is true only while
        /// connected to the backend.
        /// </summary>
        public static bool Available => true;

        public static bool Authenticated { get; set; }

        public static void Reset()
        {
            Responder = Echo;
            Requests.Clear();
            Authenticated = false;
        }

        public static GSData Echo(GSData _request)
        {
            if (_request.GetString("@class") == ".DeviceAuthenticationRequest")
            {
                return new GSData(new Dictionary<string, object>
                {
                    { "@class", ".AuthenticationResponse" },
                    { "userId", "local-player" },
                    { "newPlayer", false }
                });
            }
            Dictionary<string, object> attributes = _request.BaseData
                .Where(pair => pair.Key != "@class" && pair.Key != "eventKey")
                .ToDictionary(pair => pair.Key, pair => pair.Value);
            return new GSData(new Dictionary<string, object>
            {
                { "@class", ".LogEventResponse" },
                { "scriptData", new GSData(attributes) }
            });
        }

        internal static GSData Send(GSData _request)
        {
            Requests.Add(_request);
            return (Responder ?? Echo)(_request) ?? new GSData();
        }
    }
}
