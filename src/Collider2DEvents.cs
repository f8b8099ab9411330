using System;
using UnityEngine;

/// <summary>
/// Passes this object's trigger contacts on as an event, so scripts on other objects can react to
/// them. A disabled component reports nothing.
/// </summary>
public class Collider2DEvents : MonoBehaviour
{
    #region Events

    public event Action<Collider2D> OnTriggerEnter2DEvent;

    #endregion Events


    #region Methods

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!enabled || OnTriggerEnter2DEvent == null)
        {
            return;
        }

        OnTriggerEnter2DEvent(other);
    }

    #endregion Methods
}
