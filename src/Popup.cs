/*
 * ModalWindow variant that routes loading, showing and closing through the CommonUI singleton's
 * popup methods, then runs the base behaviour.
 */
using System;

public abstract class Popup : ModalWindow
{
    public Popup(string prefabName) : base(prefabName) { }

    public override void LoadHidden()
    {
        CommonUI.Instance.LoadHiddenPopup(this);
    }

    public override void Show(Action callback = null)
    {
        CommonUI.Instance.ShowPopup(this);
        base.Show(callback);
    }

    public override void Close(Action callback = null)
    {
        CommonUI.Instance.ClosePopup(this);
        base.Close(callback);
    }
}
