/*
 * Static experience helpers that read thresholds from GameSettings and the level from
 * PlayerStatistic data. Some of them also change that data.
 */
using UnityEngine;

public class PlayerExperience {

    #region Methods

    public static int GetMaxValueForNextLevel (int level) {
        int maxValue = 0;
        // The range check uses the stored CurrentLevel, but the index uses the argument. With 5
        // thresholds and level 5, index 4 is the last entry. When CurrentLevel is past the table,
        // level and progress reset to 1 and 0, and 0 is returned.
        if (PlayerStatistic.Instance.Data.CurrentLevel <= GameSettings.Instance.PlayerLevelsExpirience.Length)
        {
            maxValue = GameSettings.Instance.PlayerLevelsExpirience[level - 1];
        }
        else {
            PlayerStatistic.Instance.Data.CurrentLevel = 1;
            PlayerStatistic.Instance.Data.CurrentLevelValues = 0;
        }
        return maxValue;
    }

    public static int ConverTraveledDistanceToExperience (float traveledDistance) {
        // The int cast truncates toward zero: 12.7 m at 10 per meter gives 127.
        return (int) (traveledDistance * GameSettings.Instance.PlayerExpirienceInMeter);
    }

    public static int CalculateNewExperience (int previousValueDistance, int currentValueDistance) {
        // Example: going from 10 to 15 m at 10 per meter gives 150 minus 100, which is 50.
        int beforeExperience = ConverTraveledDistanceToExperience(previousValueDistance);
        int aftereExperience = ConverTraveledDistanceToExperience(currentValueDistance);
        return aftereExperience - beforeExperience;
    }

    public static bool GoToNextLevelExperience () {
        // The level rises only while below the table length. At the last level, progress is pinned
        // to that level's threshold and false is returned.
        if (PlayerStatistic.Instance.Data.CurrentLevel < GameSettings.Instance.PlayerLevelsExpirience.Length)
        {
            PlayerStatistic.Instance.Data.CurrentLevel++;
            PlayerStatistic.Instance.Data.CurrentLevelValues = 0;
            return true;
        }
        else {
            PlayerStatistic.Instance.Data.CurrentLevelValues = GetMaxValueForNextLevel(PlayerStatistic.Instance.Data.CurrentLevel);
            return false;
        }
        
    }

    #endregion Methods
}
