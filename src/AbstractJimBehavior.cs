using UnityEngine;

/// <summary>
/// Base for the behaviours JimCtrl attaches to Jim; they all act on the same animator, body and
/// creature, which JimCtrl hands over before Init.
/// </summary>
public abstract class AbstractJimBehavior : MonoBehaviour
{
    #region Properties

    public Animator Animator { get; set; }
    public Rigidbody2D Rigidbody { get; set; }
    public PlayerGroundChecker StandingOnGroundChecker { get; set; }
    public CreatureObject CreatureObject { get; set; }
    public AbstractJimBehavior BaseBehavior { get; set; }

    #endregion Properties


    #region Methods

    public abstract void Init();

    #endregion Methods
}
