/*
 * Takes an instance of an effect prefab from ObjectsPool and places it at the given position as a
 * sibling of the given transform, keeping its world position.
 */
using UnityEngine;

public class ObjectCollectedEffect : MonoBehaviour
{
    public static void Show(GameObject collectedEffectPrefab, Transform transform, Vector3 position)
    {
        GameObject collectedEffectGameObject = ObjectsPool.Pop(collectedEffectPrefab, transform.position);
        collectedEffectGameObject.transform.position = position;
        collectedEffectGameObject.transform.SetParent(transform.parent, true);
    }
}
