/*
 * Gift message asset whose JSON is a single-property object holding chestModelPath.
 */
using Newtonsoft.Json;

public class OnlineGiftMessageSO : OnlineMessagesSO
{
    public string chestModelPath;

    public override string GenerateJson()
    {
        return JsonConvert.SerializeObject(new { chestModelPath = this.chestModelPath });
    }
}
