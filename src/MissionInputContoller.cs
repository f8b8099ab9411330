/*
 * Turns each press of the left mouse button into one OnTap event for the mission, unless the press
 * falls inside a registered RectTransform. Awake stores the latest component as Instance, which
 * JimBaseBehavior subscribes to in Init, so this component must have woken first. Areas are only
 * ever added, never removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the player's taps in a mission. Taps inside the registered areas (the pause button) are
/// not gameplay input.
/// </summary>
public class MissionInputContoller : MonoBehaviour
{
    #region Fields

    private List<RectTransform> _notActiveAreas = new List<RectTransform>();

    #endregion Fields


    #region Properties

    public static MissionInputContoller Instance { get; private set; }

    #endregion Properties


    #region Events

    public event Action OnTap;

    #endregion Events


    #region Methods

    private void Awake()
    {
        Instance = this;
    }

    public void AddNotActiveAreas(RectTransform area)
    {
        _notActiveAreas.Add(area);
    }

    private void Update()
    {
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }

        Vector2 point = Input.mousePosition;
        foreach (RectTransform area in _notActiveAreas)
        {
            // With no camera given, the point is tested as for a screen-space overlay canvas.
            if (RectTransformUtility.RectangleContainsScreenPoint(area, point))
            {
                return;
            }
        }

        if (OnTap != null)
        {
            OnTap();
        }
    }

    #endregion Methods
}
