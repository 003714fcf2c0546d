// Stand-in for Helpshift's MiniJSON: hands serialising on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace HSMiniJSON
{
    public static class Json
    {
        public static string Serialize(object _value) => JsonConvert.SerializeObject(_value);
    }
}
