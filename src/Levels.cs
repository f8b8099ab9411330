/// <summary>
/// Phases of the day in their order; sprites and the animator's startLevel are indexed by the value.
/// </summary>
public enum Levels
{
    SNOW,
    DAY,
    EVENING,
    NIGHT
}
