/*
 * Drives the gameplay HUD widgets: the pause button, the countdown panel and its text, the water
 * and experience bars, the mission start logo, the coin text and the level-up animation. Init
 * wires the pause button so a click plays the click sound and raises OnPause, but only while
 * someone listens. The setters write straight into the serialized components. Both bars go through
 * ScoreIndicator, which clamps values to its maximum.
 */
using System;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class GamePlayMenuSubFormUIController : ModalWindowUIController
{
    [SerializeField] private Button _buttonPause;
    [SerializeField] private GameObject _panelCountdown;
    [SerializeField] private TextMeshProUGUI _textCountdown;
    [SerializeField] private ScoreIndicator _waterIndicator;
    [SerializeField] private MissionStartLogo _missionStartLogo;
    [SerializeField] private TextMeshProUGUI _coinsIndicator;
    [SerializeField] private ScoreIndicator _experienceIndicator;
    [SerializeField] private Animator _upLevelAnimation;

    public event Action OnPause;

    public void Init()
    {
        _buttonPause.onClick.AddListener(() =>
            {
                OnPauseHandler();
            }
        );
    }

    private void OnPauseHandler()
    {
        // With no listener the click is ignored entirely, click sound included.
        if (OnPause == null)
        {
            return;
        }

        AudioEffectsController.Instance.PlayClickEffect();

        OnPause();
    }

    public RectTransform GetButtonPause()
    {
        return _buttonPause.GetComponent<RectTransform>();
    }

    public void ShowCountdown()
    {
        _panelCountdown.SetActive(true);
    }

    public void HideCountdown()
    {
        _panelCountdown.SetActive(false);
    }

    public void SetCountdown(int number)
    {
        _textCountdown.text = number.ToString();
    }

    public void SetWaterIndictorValue(float value, float maxValue = -1)
    {
        // -1 means keep the current maximum. Any other value replaces it first, so the value set
        // next is clamped against the new maximum.
        if (maxValue != -1)
        {
            _waterIndicator.SetMaxVAlue(maxValue);
        }

        _waterIndicator.SetValue(value);
    }

    public void BeginShowingStartLogo(int misstionIndex, Action callback)
    {
        _missionStartLogo.BeginShowingStartLogo(misstionIndex, callback);
    }

    public void SetCoinsIndictorValue(decimal value)
    {
        _coinsIndicator.text = value.ToString();
    }

    /// <summary>
    /// The level's maximum is set first, so the value is clamped against it and the bar and text
    /// show the level's own ratio.
    /// </summary>
    public void SetExperienceIndictorValue(int currentLevel, int currentLevelValues)
    {
        _experienceIndicator.SetMaxVAlue(PlayerExperience.GetMaxValueForNextLevel(currentLevel));
        _experienceIndicator.SetValue(currentLevelValues);
        // The bar's label shows the level number, not the experience amount.
        _experienceIndicator.SetIndicatorText(currentLevel);
    }

    public void ShowUpLevelAnimation()
    {
        AudioEffectsController.Instance.PlayLevelUpEffect();
        // The trigger name must match a parameter in the Animator controller, or nothing plays.
        _upLevelAnimation.SetTrigger("UpLevel");
    }
}
