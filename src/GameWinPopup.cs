/*
 * Win popup that casts its UI controller to GameWinPopupUIController and forwards the mission
 * number, star count, score and button callbacks to it. A controller of another type makes either
 * method throw.
 */
using System;

public class GameWinPopup : Popup
{
    public const string PREFAB_NAME = "PANEL_GameWinPopup";

    public GameWinPopup() : base(PREFAB_NAME) { }

    public void SetContent(int missionNumber, int starsCount, int score)
    {
        GameWinPopupUIController uiController = (GameWinPopupUIController)UIController;
        uiController.SetContent(missionNumber, starsCount, score);
    }

    public void AddButtonCallbacs(Action onBack, Action onReplay, Action onNext)
    {
        GameWinPopupUIController uiController = (GameWinPopupUIController)UIController;
        uiController.AddButtonCallbacs(onBack, onReplay, onNext);
    }
}
