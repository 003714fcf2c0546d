using System;

public class GladiatorShopWindows : FENLAREXWindow
{
    public static GladiatorShopWindows Instance { get; private set; }

    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void OpenSubscriptionInoWindow(BravoShopItem _item)
    {
        throw new NotImplementedException();
    }
}
