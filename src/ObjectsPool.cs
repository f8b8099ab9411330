using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses mission objects by prefab name: pushed objects wait inactive for the next pop of the same
/// name instead of being instantiated again.
/// </summary>
public static class ObjectsPool
{
    #region Fields

    private static Dictionary<string, List<GameObject>> _freeObjects = new Dictionary<string, List<GameObject>>();

    #endregion Fields


    #region Methods

    /// <summary>
    /// Empties the pool for a new mission; objects of the previous scene are gone with it.
    /// </summary>
    public static void Init()
    {
        _freeObjects = new Dictionary<string, List<GameObject>>();
    }

    public static GameObject Pop(GameObject prefab)
    {
        return Pop(prefab, prefab.transform.position);
    }

    /// <summary>
    /// Gives an active object of the prefab at the position: a free pooled one of the prefab's name,
    /// else a new instance named like the prefab.
    /// </summary>
    public static GameObject Pop(GameObject prefab, Vector3 position)
    {
        GameObject result = null;
        List<GameObject> free;
        if (_freeObjects.TryGetValue(prefab.name, out free))
        {
            // Pooled objects destroyed with their parent are skipped.
            while (result == null && free.Count > 0)
            {
                result = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
        }

        if (result == null)
        {
            result = Object.Instantiate(prefab);
            result.name = prefab.name;
        }

        result.transform.position = position;
        result.SetActive(true);
        return result;
    }

    /// <summary>
    /// Keeps the object, inactive, for the next Pop of its name.
    /// </summary>
    public static void Push(GameObject obj)
    {
        obj.SetActive(false);

        List<GameObject> free;
        if (!_freeObjects.TryGetValue(obj.name, out free))
        {
            free = new List<GameObject>();
            _freeObjects.Add(obj.name, free);
        }
        if (!free.Contains(obj))
        {
            free.Add(obj);
        }
    }

    #endregion Methods
}
