/// <summary>
/// Static string fields naming the game's scenes. They are neither const nor readonly, so any code
/// can reassign them.
/// </summary>
public class ScenesMap
{
    public static string SPLASH = "SplashScene";
    public static string HOME = "HomeScene";
    public static string SnowLevel = "SnowLevelScene";
    public static string DayLevel = "DayLevelScene";
    public static string EveningLevel = "EveningLevelScene";
    public static string NightLevel = "NightLevelScene";
}
