using UnityEngine;

/// <summary>
/// Base for objects the mission switches on and off together; each starts inactive until the
/// mission activates it.
/// </summary>
public class MissionObject : MonoBehaviour
{
    #region Fields

    protected bool _isActive;

    #endregion Fields


    #region Methods

    protected virtual void Awake()
    {
    }

    public virtual void SetActive(bool value)
    {
        _isActive = value;
    }

    public void Activate()
    {
        SetActive(true);
    }

    public void Deactivate()
    {
        SetActive(false);
    }

    #endregion Methods
}
