/*
 * Converts a BackgroundSimpleDecorationPlacer only when the generator allows it and the placer's
 * ForLevel equals the current level from LevelVariableObjectsController, then has the generator
 * wait. Other colliders, or a placer for another level, neither convert nor start the wait.
 */
using UnityEngine;

public class RandomSimplePlacerActivator : PlacerActivator {

    #region Fields

    [SerializeField]
    protected GeneratorController _generator;

    #endregion Fields


    #region Methods

    protected override void OnTriggerEnter2DHandler (Collider2D obj) {
        if (_generator.IsAvailableGeneration() == false)
        {
            return;
        }

        BackgroundSimpleDecorationPlacer placer = obj.GetComponent<BackgroundSimpleDecorationPlacer>();
        if(placer == null ||
            placer.ForLevel != LevelVariableObjectsController.Instance.CurrentLevel) {
            return;
        }

        placer.ConvertToGameObject();
        _generator.WaitNextGeneration();
    }

    #endregion Methods
}
