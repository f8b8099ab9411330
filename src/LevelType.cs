/*
 * Maps the player's stored level number to a phase in bands of six: up to 6 is snow (including
 * zero or below), up to 12 day, up to 18 evening, and anything higher night.
 */
using UnityEngine;

public static class LevelType
{
    public static Levels CurrentLevelType()
    {
        if (PlayerStatistic.Instance.Data.Level <= 6)
        {
            return Levels.SNOW;
        }
        if (PlayerStatistic.Instance.Data.Level <= 12)
        {
            return Levels.DAY;
        }
        if (PlayerStatistic.Instance.Data.Level <= 18)
        {
            return Levels.EVENING;
        }
        else
        {
            return Levels.NIGHT;
        }
    }
}
