/*
 * Unity component reporting its 2D position and holding a width that other code sets, serialized
 * but hidden in the Inspector.
 */
using UnityEngine;

public class LevelEnvironmentPart : MonoBehaviour {

    #region Private Variables

    Transform _transform;
    [HideInInspector, SerializeField]
    float _width;
    #endregion

    #region Main Methods

    void Awake () {
        _transform = transform;
    }

    public Vector2 GetPosition() {
        // Needs Awake to have run first; the implicit Vector3 conversion drops z.
        return _transform.position;
    }

    public float GetWidth() {
        return _width;
    }

    public void SetWidth(float width) {
        _width = width;
    }

    #endregion
}
