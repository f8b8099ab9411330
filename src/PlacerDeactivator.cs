/*
 * Deactivates anything that enters the trigger and returns it to ObjectsPool, without checking
 * what it is.
 */
using UnityEngine;

public class PlacerDeactivator : MonoBehaviour {

    #region Fields

    [SerializeField]
    private Collider2DEvents _colliderEventsController;

    #endregion Fields


    #region Methods

    private void Awake () {
        _colliderEventsController.OnTriggerEnter2DEvent += OnTriggerEnter2DHandler;
    }

    private void OnTriggerEnter2DHandler (Collider2D obj) {
        obj.gameObject.SetActive(false);
        ObjectsPool.Push(obj.gameObject);
    }

    #endregion Methods
}
