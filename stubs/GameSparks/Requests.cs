// Stand-in for the GameSparks SDK's requests: each is sent to GS.Responder and its callback gets the answer at once.
using System;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
    public class LogEventRequest
    {
        private readonly GSRequestData request = new GSRequestData().AddString("@class", ".LogEventRequest");

        public LogEventRequest SetEventKey(string _eventKey)
        {
            request.AddString("eventKey", _eventKey);
            return this;
        }

        public LogEventRequest SetEventAttribute(string _key, object _value)
        {
            request.Set(_key, _value);
            return this;
        }

        public void Send(Action<LogEventResponse> _callback)
        {
            // Answered at once, before Send returns, whereas the GameSparks SDK calls back only
            // after the server replies.
            LogEventResponse response = new LogEventResponse(GS.Send(request));
            _callback?.Invoke(response);
        }
    }

    public class DeviceAuthenticationRequest
    {
        public void Send(Action<AuthenticationResponse> _callback)
        {
            AuthenticationResponse response = new AuthenticationResponse(GS.Send(new GSRequestData().AddString("@class", ".DeviceAuthenticationRequest")));
            if (!response.HasErrors)
            {
                GS.Authenticated = true;
            }
            _callback?.Invoke(response);
        }
    }
}
