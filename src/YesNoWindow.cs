/*
 * A localized yes/no dialog. Open stores the callback and sets the title and body from
 * localization keys; either button then closes the window and passes true or false to that
 * callback.
 */
using System;
using UnityEngine.UI;

public class YesNoWindow : FENLAREXWindow
{
    public Text titleText;
    public Text bodyText;
    public RebornButton yesButton;
    public RebornButton noButton;

    private Action<bool> callback;

    protected override void Awake()
    {
        base.Awake();
        // The handlers are attached once in Awake, so only the callback most recently given to
        // Open gets the answer.
        yesButton.OnClickEvent += (_source) => Answer(true);
        noButton.OnClickEvent += (_source) => Answer(false);
    }

    public void Open(Action<bool> _callback, string _titleKey, string _bodyKey)
    {
        callback = _callback;
        titleText.text = RebornLocalization.Get(_titleKey);
        bodyText.text = RebornLocalization.Get(_bodyKey);
        Open();
    }

    private void Answer(bool _yes)
    {
        Close();
        callback(_yes);
    }
}
