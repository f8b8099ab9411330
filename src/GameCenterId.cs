/*
 * Serializable holder of per-platform leaderboard ids; GetIdForPlatform returns the Android id on
 * every platform.
 */
using System;
using UnityEngine;

[Serializable]
public class GameCenterId {

    #region Fields

    public const string EDITOR_DEBUG_KEY = "EDITOR_DEBUG_KEY";

    public string IosId;
    public string AndroidId;
    public string WindowsPhoneId;

    #endregion Fields

    #region Methods

    public string GetIdForPlatform () {
        return AndroidId;
    }

    #endregion Methods
}
