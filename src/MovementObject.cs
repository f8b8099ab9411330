using UnityEngine;

/// <summary>
/// While active, moves its object along x by CurrentSpeed units a second.
/// </summary>
public class MovementObject : SpeedObject
{
    #region Fields

    protected Transform _transform;

    #endregion Fields


    #region Methods

    protected override void Awake()
    {
        base.Awake();
        _transform = transform;
    }

    protected virtual void Update()
    {
        if (!_isActive)
        {
            return;
        }

        _transform.position += new Vector3(CurrentSpeed * Time.deltaTime, 0f, 0f);
    }

    #endregion Methods
}
