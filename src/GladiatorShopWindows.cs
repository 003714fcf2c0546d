using UnityEngine;

public class GladiatorShopWindows : FENLAREXWindow
{
    public static GladiatorShopWindows Instance { get; private set; }

    public GameObject subscriptionInfoWindow;
    public RebornButton subscribeButton;

    private BravoShopItem subscriptionItem;

    protected override void Awake()
    {
        Instance = this;
        subscribeButton.OnClickEvent += Subscribe;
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
        subscriptionItem = _item;
        subscriptionInfoWindow.SetActive(true);
    }

    void Subscribe(GameObject _source)
    {
        subscriptionInfoWindow.SetActive(false);
        subscriptionItem.Buy();
    }
}
