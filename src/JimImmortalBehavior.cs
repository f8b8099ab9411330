using System.Collections;
using UnityEngine;

/// <summary>
/// Makes Jim immortal for a while, then mortal again, and removes itself.
/// </summary>
public class JimImmortalBehavior : AbstractJimBehavior
{
    #region Fields

    [SerializeField]
    private float _durationInSec;

    #endregion Fields


    #region Methods

    public override void Init()
    {
        CreatureObject.Immortal = true;
        StartCoroutine(StopImmortal());
    }

    private IEnumerator StopImmortal()
    {
        yield return new WaitForSeconds(_durationInSec);

        CreatureObject.Immortal = false;
        Destroy(gameObject);
    }

    #endregion Methods
}
