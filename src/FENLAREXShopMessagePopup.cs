/*
 * Slides the shop message in from the left, from x -2000 to 0, on Open. Close slides it out to x
 * 2000 and then hides it through the base class.
 */
using DG.Tweening;
using UnityEngine;

public class FENLAREXShopMessagePopup : BravoShopMessagePopup
{
    const float ANIM_TIME = 0.5f;

    public Transform messageTr;

    public override void Open(string _message)
    {
        base.Open(_message);

        Vector3 pos = messageTr.localPosition;

        // A slide-out still pending from an earlier message is dropped.
        messageTr.DOKill();

        pos.x = -2000f;

        messageTr.localPosition = pos;

        messageTr.DOLocalMoveX(0, ANIM_TIME).SetEase(Ease.OutExpo);
    }

    public override void Close(string _message, float _delay)
    {
        if (!string.IsNullOrEmpty(_message))
        {
            if (!gameObject.activeSelf)
            {
                Open(_message);
                // If Close gets a message while the popup is hidden, it first opens the popup and
                // delays the slide-out by the slide-in time. For example, a delay of 1 becomes
                // 1.5.
                _delay += ANIM_TIME;
            }
            else
            {
                LocalizeMessage(_message);
            }
        }

        // With an empty message and a hidden popup, nothing happens.
        if (gameObject.activeSelf)
        {
            messageTr.DOLocalMoveX(2000f, ANIM_TIME).SetDelay(_delay).SetEase(Ease.InExpo).OnComplete(Hide);
        }
    }
}
