/// <summary>
/// Kinds of store abilities: a transform changes Jim's look, a behavior joins Jim in a mission.
/// </summary>
public enum AbilitiesTypes
{
    JIM_BEHAVIOR,
    JIM_TRANSFORM
}
