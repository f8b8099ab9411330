/*
 * Base for mission objects whose movement and animation speeds are a percentage of their start
 * values. Awake records the animator's initial speed, then applies the mission's speed percentage,
 * or 100 when there is no MissionController. Later calls to ChangeSpeedInPercentage rescale from
 * the same start values, so changes never compound.
 */
using UnityEngine;

public abstract class SpeedObject : MissionObject {

    #region Constants

    public const int DEFAULT_SPEED_IN_PERCENT = 100;

    #endregion Constants


    #region Fields

    [SerializeField]
    protected float _startSpeed;
    [SerializeField]
    protected float _currentSpeed;
    [SerializeField]
    protected Animator _animator;
    protected float _animatorStartSpeed;

    #endregion Fields


    #region Propperties

    public float StartSpeed {
        get {
            return _startSpeed;
        }
    }

    public float CurrentSpeed {
        get {
            return _currentSpeed;
        }
    }

    #endregion Propperties


    #region Methods

    protected override void Awake () {
        base.Awake();
        InitSpeed();
    }

    protected virtual void InitSpeed () {
        if (_animator != null) {
            // Read before the first speed change, so the baseline is the animator's own speed and
            // not an already scaled one.
            _animatorStartSpeed = _animator.speed;
        }
        if(MissionController.Instance != null)
        {
            ChangeSpeedInPercentage(MissionController.Instance.speed);
        }
        else
        {
            ChangeSpeedInPercentage(DEFAULT_SPEED_IN_PERCENT);
        }
    }

    public virtual void ChangeSpeedInPercentage (float percentageSpeed) {
        // Example: start speed 8 at 50 percent gives 4. A negative percentage would give a
        // negative speed, so the speed clamps to 0.
        _currentSpeed = (_startSpeed * percentageSpeed) / 100;
        if (_currentSpeed < 0) {
            _currentSpeed = 0;
        }
        if (_animator != null) {
            // Same scaling for the animator: an initial speed of 1 at 150 percent plays at 1.5.
            _animator.speed = (_animatorStartSpeed * percentageSpeed) / 100;
            if (_animator.speed < 0) {
                _animator.speed = 0;
            }
        }
    }

    public float GetCurrentPercentageSpeed()
    {
        // Inverse of the scaling: 4 over a start of 8 gives 50. A zero start speed gives a float
        // division by zero, which yields NaN or infinity.
        return (_currentSpeed / _startSpeed) * 100;
    }

    #endregion Methods
}
