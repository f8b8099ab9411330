using UnityEngine;
using UnityEngine.SceneManagement;

public class RandomPlacerEnemiesFugitives : RandomPlacerObjectCreator {

    #region Methods

    /// <summary>
    /// Prefab picked by scene name: 0 for Snow, 1 Day, 2 Evening, checked in that order. A name
    /// containing two of these uses the first; a name with none, such as a night scene, places
    /// nothing.
    /// </summary>
    protected override void CreatePlacer () {
        string currentScene = SceneManager.GetActiveScene().name;

        if (currentScene.Contains("Snow") == true)
        {
            placerObject = Instantiate(_prefabObject[0]);
        }
        else if (currentScene.Contains("Day") == true)
        {
            placerObject = Instantiate(_prefabObject[1]);
        }
        else if (currentScene.Contains("Evening") == true)
        {
            placerObject = Instantiate(_prefabObject[2]);
        }
        else
        {
            return;
        }
        placerObject.transform.parent = gameObject.transform;
        // Placed 15 units ahead of the player, keeping the prefab's own height.
        placerObject.transform.position = new Vector2(MissionController.Instance._jim.transform.position.x + 15f, placerObject.transform.position.y);
        
    }

    #endregion Methods
}
