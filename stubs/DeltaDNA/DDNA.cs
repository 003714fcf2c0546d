// Stand-in for the DeltaDNA analytics SDK: records events and answers engagements with what the host or a test set.
using System;
using System.Collections.Generic;

namespace DeltaDNA
{
    public class DDNA
    {
        private static readonly DDNA instance = new DDNA();

        private readonly Dictionary<string, Dictionary<string, object>> responses = new Dictionary<string, Dictionary<string, object>>();

        public readonly List<(string Name, Dictionary<string, object> Params)> RecordedEvents = new List<(string Name, Dictionary<string, object> Params)>();

        public readonly List<Engagement> RequestedEngagements = new List<Engagement>();

        public static DDNA Instance => instance;

        public void SetEngagementResponse(string _decisionPoint, Dictionary<string, object> _response)
        {
            responses[_decisionPoint] = _response;
        }

        public void RequestEngagement(Engagement _engagement, Action<Dictionary<string, object>> _callback)
        {
            RequestedEngagements.Add(_engagement);
            Dictionary<string, object> response;
            if (!responses.TryGetValue(_engagement.DecisionPoint, out response) || response == null)
            {
                response = new Dictionary<string, object> { { "parameters", new Dictionary<string, object>() } };
            }
            // The callback runs at once, before RequestEngagement returns, unlike the DeltaDNA
            // SDK, which answers after a network request. In this stub, an unset decision point
            // gets empty parameters.
            _callback?.Invoke(response);
        }

        public void RecordEvent(string _name, Dictionary<string, object> _params = null)
        {
            RecordedEvents.Add((_name, _params ?? new Dictionary<string, object>()));
        }

        public void Reset()
        {
            responses.Clear();
            RecordedEvents.Clear();
            RequestedEngagements.Clear();
        }
    }

    public class Engagement
    {
        public Engagement(string _decisionPoint)
        {
            DecisionPoint = _decisionPoint;
        }

        public string DecisionPoint { get; }

        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

        public Engagement AddParam(string _key, object _value)
        {
            Parameters[_key] = _value;
            return this;
        }
    }
}
