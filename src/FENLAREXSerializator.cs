/*
 * Generic wrapper that deserializes JSON into T with Json.NET, using optional settings.
 */
using Newtonsoft.Json;

public class FENLAREXSerializator<T>
{
    public static T Deserialize(string _json, JsonSerializerSettings _settings)
    {
        return JsonConvert.DeserializeObject<T>(_json, _settings);
    }
}
