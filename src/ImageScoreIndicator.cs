/*
 * Shows a value as the fill amount of an Image, clamped to the range 0 to MaxValue. Because it
 * also runs in edit mode, editing _value in the Inspector refreshes the fill on the next Update.
 * Awake checks the image and applies the serialized value, and OnEnable applies it again each time
 * the object is enabled.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using TMPro;

[ExecuteInEditMode]
public class ImageScoreIndicator : MonoBehaviour
{
    [SerializeField] protected Image _imageIndicator;
    [SerializeField] protected float _value;
    protected float _prevValue;
    public float MaxValue = 100;

    public float Value
    {
        get
        {
            return _value;
        }
    }

    void Awake()
    {
        if (_imageIndicator == null)
        {
            throw new System.NullReferenceException("ImageIndicator == null");
        }

        if (_imageIndicator.type != Image.Type.Filled && _imageIndicator.fillMethod != Image.FillMethod.Horizontal &&
            _imageIndicator.fillMethod != Image.FillMethod.Vertical)
        {
            throw new System.Exception("Image indicator hasn't been configured correctly. (\"ImageType\" must be \"Filled\" and \"FillMethod\" must be \"Horizontal\" or \"Vertical\")");
        }

        SetValue(_value);
    }

    void OnEnable()
    {
        SetValue(_value);
    }

    public void Update()
    {
        // _prevValue remembers the last value seen here, so SetValue runs only when _value has
        // changed since, for example through the Inspector.
        if (_prevValue != _value)
        {
            _prevValue = _value;

            SetValue(_value);
        }
    }

    public void SetValue(float value)
    {
        if (value < 0)
        {
            _value = 0f;
        }
        else if (value > MaxValue)
        {
            _value = MaxValue;
        }
        else
        {
            _value = value;
        }

        // For example, with MaxValue 100, a value of 150 clamps to 100 and fills 1, while 25 fills
        // 0.25.
        _imageIndicator.fillAmount = _value / MaxValue;
    }
}
