/*
 * Shows a value clamped to the range 0 to _maxValue as a child Scrollbar's position and, when a
 * score text is assigned, as "value / max" text. Awake finds the Scrollbar, so SetValue must not
 * be called before Awake.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using TMPro;

[ExecuteInEditMode]
public class ScoreIndicator : MonoBehaviour
{
    [SerializeField] protected TextMeshProUGUI _scoreText;
    [SerializeField] protected TextMeshProUGUI _indicatorText;
    [SerializeField] protected float _value;
    [SerializeField] protected float _maxValue = 100;
    protected float _prevValue;
    Scrollbar _scrollBar;

    void Awake()
    {
        _scrollBar = GetComponentInChildren<Scrollbar>();

        _prevValue = _value;
    }

    /// <summary>
    /// Neither clamps nor redraws. The new maximum takes effect on the next SetValue.
    /// </summary>
    public void SetMaxVAlue(float maxValue)
    {
        _maxValue = maxValue;
    }

    public void SetValue(float value)
    {
        if (value < 0)
        {
            _value = 0f;
        }
        else if (value > _maxValue)
        {
            _value = _maxValue;
        }
        else
        {
            _value = value;
        }

        _scrollBar.value = _value / _maxValue;

        SetScoreText();
    }

    private void SetScoreText()
    {
        if (_scoreText != null)
        {
            // The value is truncated to an int while the maximum prints as a float, so 42.7 out of
            // 100 shows as "42 / 100".
            string score = String.Format("{0} / {1}", (int)_value, _maxValue);
            _scoreText.text = score;
        }
    }

    public void SetIndicatorText(int text)
    {
        _indicatorText.text = text.ToString();
    }
}
