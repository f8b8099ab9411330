/*
 * Pause popup that hands back and replay callbacks to its GamePausePopupUIController. A controller
 * of another type makes the cast throw.
 */
using System;

public class GamePausePopup : Popup
{
    public const string PREFAB_NAME = "PANEL_PausePopup";

    public GamePausePopup() : base(PREFAB_NAME) { }

    public void AddButtonCallbacs(Action onBack, Action onReplay)
    {
        GamePausePopupUIController uiController = (GamePausePopupUIController) UIController;
        uiController.AddButtonCallbacs(onBack, onReplay);
    }
}
