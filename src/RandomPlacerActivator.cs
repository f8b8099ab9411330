/*
 * Converts a Placer only when the generator allows it, then has the generator wait. The wait
 * starts even when the entering collider has no Placer.
 */
using UnityEngine;

public class RandomPlacerActivator : PlacerActivator {

    #region Fields

    [SerializeField]
    protected GeneratorController _generator;

    #endregion Fields


    #region Methods

    protected override void OnTriggerEnter2DHandler (Collider2D obj) {
        if (_generator.IsAvailableGeneration() == false) {
            return;
        }

        base.OnTriggerEnter2DHandler(obj);
        _generator.WaitNextGeneration();
    }

    #endregion Methods
}
