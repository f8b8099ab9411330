/*
 * Lose popup that passes three button callbacks to its UI controller. The cast throws if the
 * prefab's controller is another type, and the third action becomes that controller's replay
 * action.
 */
using System;

public class GameLosePopup : Popup
{
    public const string PREFAB_NAME = "PANEL_GameLosePopup";

    public GameLosePopup() : base(PREFAB_NAME) { }

    public void AddButtonCallbacs(Action onBack, Action onReclame, Action onNext)
    {
        GameLosePopupUIController uiController = (GameLosePopupUIController)UIController;
        uiController.AddButtonCallbacs(onBack, onReclame, onNext);
    }
}
