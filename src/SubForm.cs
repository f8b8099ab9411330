/*
 * ModalWindow variant that routes loading, showing and closing through the CommonUI singleton's
 * sub-form methods, then runs the base behaviour.
 */
using System;

public abstract class SubForm : ModalWindow
{
    public SubForm(string prefabName) : base(prefabName) { }

    public override void LoadHidden()
    {
        CommonUI.Instance.LoadHiddenSubForm(this);
    }

    public override void Show(Action callback = null)
    {
        CommonUI.Instance.ShowSubForm(this);
        base.Show(callback);
    }

    public override void Close(Action callback = null)
    {
        CommonUI.Instance.CloseSubForm(this);
        base.Close(callback);
    }
}
