/*
 * A marker drawn as a wire sphere gizmo that exposes its world position as a Vector2.
 * ExecuteInEditMode makes Awake run in the editor, where it caches the transform. In play mode
 * Awake skips that step, so Init must run before Position is read.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RayPoint : MonoBehaviour {

    #region Fields

    public float size = 0.5f;
    public Color color = Color.white;
    public bool showGizmos = true;

    private Transform _transform;

    #endregion Fields


    #region Properties

    public Vector2 Position {
        get {
            return _transform.position;
        }
    }

    #endregion Properties


    #region Methods

    private void Awake () {
        if (Application.isEditor == true && Application.isPlaying == false) {
            Init();
        }
    }

    public void Init () {
        _transform = transform;
    }

    private void OnDrawGizmos () {
        Gizmos.color = color;
        if(showGizmos)
        {
            // The gizmo reads transform directly, so it draws even before Init has run.
            Gizmos.DrawWireSphere(transform.position, size);
        }
        
    }

    #endregion Methods
}
