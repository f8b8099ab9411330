/*
 * Child trigger that finds its parent ParallaxObject once in Start. Each contact with a collider
 * tagged "LevelDisabler" tells the parent to move its active part.
 */
using UnityEngine;

public class ParallaxNestedComponent : MonoBehaviour {

    #region Fields

    private ParallaxObject _parallaxScript;

    #endregion Fields


    #region Methods

    private void Start () {
        _parallaxScript = GetComponentInParent<ParallaxObject>();
    }

    private void OnTriggerEnter2D (Collider2D other) {
        if (other.CompareTag("LevelDisabler")) {
            _parallaxScript.NestedComponentTriggered();
        }
    }

    #endregion Methods
}
