using System;

public class OnlineGiftMessageSO : OnlineMessagesSO
{
    public string chestModelPath;

    public override string GenerateJson()
    {
        throw new NotImplementedException();
    }
}
