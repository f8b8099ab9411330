/*
 * Night-level win popup with its own prefab name. It still casts to GameWinPopupUIController, so
 * its prefab's controller must be that type or derive from it. GameWinPopupUIControllerNightLevel
 * does not derive from it.
 */
using System;

public class GameWinPopupNightLevel : Popup
{
    public const string PREFAB_NAME = "PANEL_GameWinPopupNightLevel";

    public GameWinPopupNightLevel() : base(PREFAB_NAME) { }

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
