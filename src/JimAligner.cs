/*
 * Moves the object so its x sits _leftPadding world units right of the main camera's left edge,
 * keeping y and z; for example, an edge at -8.9 with padding 1.5 gives -7.4.
 */
using UnityEngine;

public class JimAligner : MonoBehaviour
{

    [SerializeField]
    protected float _leftPadding;

    public void Init()
    {
        Camera camera = Camera.main;

        Vector3 cameraLeftCorner = camera.ViewportToWorldPoint(new Vector3(0, 1f, 0));

        Vector3 position = transform.position;
        position.x = cameraLeftCorner.x + _leftPadding;

        transform.position = position;
    }
}
