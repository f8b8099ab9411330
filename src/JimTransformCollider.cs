/*
 * Disable destroys the referenced collider and then this component, both through Unity's deferred
 * Destroy.
 */
using UnityEngine;

public class JimTransformCollider : MonoBehaviour
{
    public Collider2D Collider2D;

    public void Disable()
    {
        Destroy(Collider2D);
        Destroy(this);
    }
}
