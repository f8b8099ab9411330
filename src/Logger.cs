using UnityEngine;

/// <summary>
/// Writes the game's diagnostic lines through the engine log.
/// </summary>
public static class Logger
{
    #region Methods

    public static void Log(string message)
    {
        Debug.Log(message);
    }

    #endregion Methods
}
