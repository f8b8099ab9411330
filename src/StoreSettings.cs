/*
 * Static access to the StoreSettingsTemplate asset in Resources. The static constructor loads it
 * when the class is first used, and Load reloads it and then runs an optional callback.
 */
using System;
using UnityEngine;

public class StoreSettings : MonoBehaviour {

    #region Fields

    public const string FILE_NAME = "StoreSettings";
    public static StoreSettingsTemplate Instance;

    #endregion Fields


    #region Constructor

    static StoreSettings () {
        Load();
    }

    #endregion Constructor


    #region Methods

    public static void Load (Action callback = null) {

        Instance = ScriptableObjectManager.GetInstance<StoreSettingsTemplate>(FILE_NAME);
        if (callback != null) {
            callback();
        }
    }

    #endregion Methods
}
