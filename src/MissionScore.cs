/// <summary>
/// Counts what happened in one run and turns the distance into the win score and stars.
/// </summary>
public class MissionScore
{
    #region Fields

    public int NumberOfCollidedEnemy;
    public int CollectedWaterDropOnLevel;
    public int NumberOfLoses;

    #endregion Fields


    #region Methods

    /// <summary>
    /// Whole part of distance times CoefficientForWinScore: 12.9 m at 10 gives 129.
    /// </summary>
    public int CalculateScore(float distance)
    {
        return (int)(distance * GameSettings.Instance.CoefficientForWinScore);
    }

    /// <summary>
    /// One star for each CoefficientForWinStar entry at most 1 / (1 + hits + revives), so a clean
    /// run earns every star and each hit or revive fewer.
    /// </summary>
    public int CalculateWinStar(float distance)
    {
        float share = 1f / (1 + NumberOfCollidedEnemy + NumberOfLoses);
        int stars = 0;
        foreach (float coefficient in GameSettings.Instance.CoefficientForWinStar)
        {
            if (coefficient <= share)
            {
                stars++;
            }
        }
        return stars;
    }

    #endregion Methods
}
