/*
 * Gameplay HUD sub-form that forwards each display call to its GamePlayMenuSubFormUIController and
 * relays the controller's pause event as its own. Init must run before any other method. It caches
 * the cast controller, subscribes to its pause event and lets the controller hook its pause
 * button. Until then _uiController is null.
 */
using System;
using UnityEngine;

public class GamePlayMenuSubForm : SubForm
{
    public const string PREFAB_NAME = "PANEL_GamePlayMenuSubForm";

    private GamePlayMenuSubFormUIController _uiController;

    public event Action OnPause;

    public GamePlayMenuSubForm() : base(PREFAB_NAME) { }

    public void Init()
    {
        _uiController = (GamePlayMenuSubFormUIController) UIController;

        _uiController.OnPause += OnPauseHandler;
        _uiController.Init();
    }

    private void OnPauseHandler()
    {
        // With no subscriber the event is null, so this check skips the call instead of throwing.
        if (OnPause == null)
        {
            return;
        }

        OnPause();
    }

    public RectTransform GetButtonPause()
    {
        return _uiController.GetButtonPause();
    }

    public void ShowCountdown()
    {
        _uiController.ShowCountdown();
    }

    public void HideCountdown()
    {
        _uiController.HideCountdown();
    }

    public void SetCountdown(int number)
    {
        _uiController.SetCountdown(number);
    }

    /// <summary>
    /// The default maxValue of -1 leaves the water indicator's maximum unchanged.
    /// </summary>
    public void SetWaterIndictorValue(float value, float maxValue = -1)
    {
        _uiController.SetWaterIndictorValue(value, maxValue);
    }

    public void BeginShowingStartLogo(int misstionIndex, Action callback)
    {
        _uiController.BeginShowingStartLogo(misstionIndex, callback);
    }

    public void SetCoinsIndictorValue(decimal value)
    {
        _uiController.SetCoinsIndictorValue(value);
    }

    public void SetExperienceIndictorValue(int currentLevel, int currentLevelValues)
    {
        _uiController.SetExperienceIndictorValue(currentLevel, currentLevelValues);
    }

    public void ShowUpLevelAnimation()
    {
        _uiController.ShowUpLevelAnimation();
    }
}
