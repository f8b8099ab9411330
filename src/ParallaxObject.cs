/*
 * Keeps a looping row of background parts, one per direct child. When a nested trigger fires, the
 * active part jumps right by the width of the whole row and the index moves to the next part,
 * wrapping to 0.
 */
using UnityEngine;

public class ParallaxObject : MovementObject {

    #region Fields

    [SerializeField]
    public Vector3 partOffset;

    protected Transform[] _parallaxParts;
    protected byte _activePartIndex;

    protected Vector3 _offsetPosition;
    #endregion Fields


    #region Methods

    protected override void Awake () {
        base.Awake();
        _transform = this.transform;
        _activePartIndex = 0;
        _offsetPosition = Vector3.zero;
        InitializeParallaxArray();
    }

    private void InitializeParallaxArray () {
        _parallaxParts = new Transform[_transform.childCount];
        for (int idx = 0; idx < _parallaxParts.Length; idx++) {
            _parallaxParts[idx] = _transform.GetChild(idx);
        }
    }

    protected void Replace () {
        // Example: with 3 parts and partOffset.x of 10, the part moves 30 to the right, which
        // places it just past the last one. Only x is set, so y and z of the offset stay zero.
        _offsetPosition.x = _parallaxParts.Length * partOffset.x;
        _parallaxParts[_activePartIndex].transform.position += _offsetPosition;
    }

    public void NestedComponentTriggered () {
        Replace();
        _activePartIndex++;
        // The wrap keeps the index within the array as parts are cycled in order.
        if (_activePartIndex >= _parallaxParts.Length) {
            _activePartIndex = 0;
        }
    }

    #endregion Methods
}
