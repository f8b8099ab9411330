/// <summary>
/// States of Jim's movement.
/// </summary>
public enum JimBehaviourStates
{
    IDLE,
    RUNING,
    JUMPING,
    FALLING,
    CRASHED
}
