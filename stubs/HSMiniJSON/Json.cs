// Stand-in for Helpshift's MiniJSON: hands serialising on to Newtonsoft.Json and parses into plain dictionaries and lists.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HSMiniJSON
{
    public static class Json
    {
        public static string Serialize(object _value) => JsonConvert.SerializeObject(_value);

        public static object Deserialize(string _json) => _json == null ? null : Plain(JToken.Parse(_json));

        private static object Plain(JToken _token)
        {
            switch (_token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)_token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JTokenType.Array:
                    return _token.Select(Plain).ToList();
                default:
                    return ((JValue)_token).Value;
            }
        }
    }
}
