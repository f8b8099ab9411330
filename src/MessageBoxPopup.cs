/*
 * Wraps the message box prefab as a Popup and forwards its title, description and continue-button
 * callback to the prefab's UI controller.
 */
using System;

public class MessageBoxPopup : Popup
{
    public const string PREFAB_NAME = "PANEL_MessageBoxPopup";

    public MessageBoxPopup() : base(PREFAB_NAME)
    {

    }

    public void SetContent(string title, string description)
    {
        // The cast throws if the controller is of another type.
        MessageBoxPopupUIController ui = (MessageBoxPopupUIController) UIController;
        ui.SetContent(title, description);
    }
    public void AddButtonCallbac(Action onContinue)
    {
        MessageBoxPopupUIController ui = (MessageBoxPopupUIController) UIController;
        ui.AddButtonCallbac(onContinue);
    }
}
