/*
 * ScriptableObject asset of tuning values read through GameSettings.Instance, such as platform
 * height, start speed, experience per meter and level thresholds.
 */
using UnityEngine;

public class GameSettingsTemplate : ScriptableObject {

    #region Fields

    public float PlatformHeight;
    public int MaxCountPaltformFloors;

    public float StartSpeed;

    public float ParalaxSpeedFirstRock;

    public int PlayerExpirienceInMeter;
    public int[] PlayerLevelsExpirience;

    public int CoefficientForWinScore;
    public float[] CoefficientForWinStar;

    #endregion Fields
}
