/*
 * Places the chosen skill 15 units ahead of Jim at a whole-number height from 1 to 4, because the
 * int Range excludes 5.
 */
using UnityEngine;

public class RandomPlacerSkills : RandomPlacerObjectCreator {

    #region Methods

    protected override void CreatePlacer () {
        base.CreatePlacer();
        float positionYWithoutPlatformSkill = UnityEngine.Random.Range(1, 5);
        placerObject.transform.position = new Vector2(MissionController.Instance._jim.transform.position.x + 15f, positionYWithoutPlatformSkill);
    }

    #endregion Methods
}
