/*
 * A placeholder that is swapped for a pooled instance of Prefab. CreateGameObject pops an instance
 * from ObjectsPool, copies the placeholder's position, rotation and scale, and parents it beside
 * the placeholder. The placeholder then destroys itself. With no Prefab, nothing happens and the
 * placeholder stays.
 */
using UnityEngine;

public class Placer : MonoBehaviour {

    #region Methods

    public GameObject Prefab;

    public virtual void ConvertToGameObject () {
        if (Prefab == null) {
            return;
        }
        CreateGameObject(Prefab);
        DestroyThisGameObject();
    }

    protected virtual GameObject CreateGameObject (GameObject prefab) {
        Transform currentTransform = transform;
        GameObject returnedGameObject = ObjectsPool.Pop(prefab);
        returnedGameObject.transform.position = currentTransform.position;
        returnedGameObject.transform.rotation = currentTransform.rotation;
        returnedGameObject.transform.localScale = currentTransform.localScale;
        // Passing true keeps the world position just copied when the new parent is set.
        returnedGameObject.transform.SetParent(currentTransform.parent, true);
        return returnedGameObject;
    }

    protected virtual void DestroyThisGameObject () {
        // Destroy is not allowed in edit mode, so DestroyImmediate is used there.
        if (Application.isPlaying) {
            Destroy(gameObject);
        }
        else {
            DestroyImmediate(gameObject);
        }
    }

    #endregion Methods
}
