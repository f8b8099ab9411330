/*
 * Converts any Placer that enters the Collider2DEvents trigger into its real object and ignores
 * colliders without a Placer. Subclasses override the handler to add conditions.
 */
using UnityEngine;

public class PlacerActivator : MonoBehaviour {

    #region Fields

    [SerializeField]
    private Collider2DEvents _colliderEventsController;

    #endregion Fields


    #region Methods

    protected void Awake () {
        _colliderEventsController.OnTriggerEnter2DEvent += OnTriggerEnter2DHandler;
    }

    protected virtual void OnTriggerEnter2DHandler (Collider2D obj)
    {
        Placer placer = obj.GetComponent<Placer>();
        if (placer == null)
        {
            return;
        }

        placer.ConvertToGameObject();
    }

    #endregion Methods
}
