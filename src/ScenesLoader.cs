/*
 * Static helpers that start asynchronous scene loads: named levels through ScenesMap, and missions
 * by index offset by 2 in build order.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesLoader {

    #region Methods

    public static void LoadSnowLevel () {
        SceneManager.LoadSceneAsync(ScenesMap.SnowLevel);
    }

    public static void LoadDayLevel () {
        SceneManager.LoadSceneAsync(ScenesMap.DayLevel);
    }

    public static void LoadEveningLevel () {
        SceneManager.LoadSceneAsync(ScenesMap.EveningLevel);
    }

    public static void LoadNightLevel () {
        SceneManager.LoadSceneAsync(ScenesMap.NightLevel);
    }

    public static void LoadLevelAsync (int index) {
        GC.Collect();
        // Example: index 1 loads build scene 3. GC.Collect runs before the load starts.
        int sceneIndex = index + 2;

        SceneManager.LoadSceneAsync(sceneIndex);
    }

    public static void LoadNextMissionScene (int currentMissionIndex) {
        // Uses the same mapping, loading build scene currentMissionIndex + 2.
        LoadLevelAsync(currentMissionIndex);
    }
        
    #endregion Methods
}
