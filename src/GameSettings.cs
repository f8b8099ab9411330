/*
 * Static access point to the GameSettingsTemplate asset in Resources. The static constructor loads
 * it before first use, and Load reloads it and then runs an optional callback.
 */
using UnityEngine;
using System;

public class GameSettings {

    #region Fields

    public const string FILE_NAME = "GameSettings";
    public static GameSettingsTemplate Instance;

    #endregion Fields


    #region Constructor

    static GameSettings () {
        Load();
    }

    #endregion Constructor


    #region Methods

    public static void Load (Action callback = null) {
        Instance = ScriptableObjectManager.GetInstance<GameSettingsTemplate>(FILE_NAME);
        if (callback != null) {
            callback();
        }
    }

    #endregion Methods
}
