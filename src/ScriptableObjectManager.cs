/*
 * Loads a ScriptableObject of the given type from Resources. A null or empty path means the
 * Resources root; path "Data" with name "X" loads "Data/X".
 */
using System;
using UnityEngine;

public class ScriptableObjectManager {

    #region Methods

    public static TSource GetInstance <TSource>(string name, string path = null) where TSource : ScriptableObject {
        return Resources.Load<TSource>((String.IsNullOrEmpty(path) == true ? String.Empty : path + "/") + name);
    }

    #endregion Methods
}
