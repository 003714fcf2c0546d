/*
 * Shop window singleton that initializes every item button each time it opens. Subscribing takes
 * two steps: OpenSubscriptionInoWindow remembers the item and shows an info panel, then the
 * subscribe button hides the panel and buys the remembered item.
 */
using UnityEngine;

public class GladiatorShopWindows : FENLAREXWindow
{
    public static GladiatorShopWindows Instance { get; private set; }

    public GameObject subscriptionInfoWindow;
    public RebornButton subscribeButton;
    public BravoShopItemButton[] itemButtons;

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

    public override void Open()
    {
        foreach (BravoShopItemButton button in itemButtons)
        {
            button.Init();
        }
        base.Open();
    }

    public void OpenSubscriptionInoWindow(BravoShopItem _item)
    {
        subscriptionItem = _item;
        subscriptionInfoWindow.SetActive(true);
    }

    void Subscribe(GameObject _source)
    {
        subscriptionInfoWindow.SetActive(false);
        // Depends on OpenSubscriptionInoWindow having stored an item first.
        subscriptionItem.Buy();
    }
}
