/*
 * Opens an update-news window once per id. Awake keeps the last awakened instance in a static
 * field. OpenAutomaticallyIfNeeded opens that instance when the saved id differs, storing the new
 * id first, so the window counts as shown even if closed at once. The more-info click handler is
 * added on Open and removed on Close.
 */
using DG.Tweening;
using UnityEngine;

public class UpdateNewsWindow : FENLAREXWindow
{
    public string id = string.Empty;
    public RectTransform content;
    public RebornButton moreInfo;
    public string moreInfoUrl;

    static UpdateNewsWindow instance;

    protected override void Awake()
    {
        base.Awake();

        instance = this;
    }

    public static void OpenAutomaticallyIfNeeded()
    {
        if(instance == null)
        {
            return;
        }

        // Changing the id makes the window show once more.
        if(GameFSM.userSaveGame.currentUpdateNewsWindowId != instance.id)
        {
            GameFSM.userSaveGame.currentUpdateNewsWindowId = instance.id;

            instance.Open();
        }
    }

    public override void Open()
    {
        base.Open();

        // From() moves the content from local position (0, -1000, 0) to its current position over
        // 0.8 s.
        content.DOLocalMove(Vector3.down * 1000f, 0.8f).From();
        moreInfo.OnClickEvent += MoreInfo_OnClickEvent;
    }

    public override void Close(bool _withAnimation)
    {
        base.Close(_withAnimation);

        moreInfo.OnClickEvent -= MoreInfo_OnClickEvent;
    }

    void MoreInfo_OnClickEvent(GameObject _source)
    {
        Application.OpenURL(moreInfoUrl);
    }
}
