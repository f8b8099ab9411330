public static class AdTimer 
{
    public static float LastAdTime { get => lastAdTime; set => lastAdTime = value; }
    public const float minIntervalBetweenAds = 30f;
    /// <summary>
    /// Starts at -90 s, three intervals before launch. Ad results later store a Time.time timestamp
    /// here.
    /// </summary>
    private static float lastAdTime = -1 * (minIntervalBetweenAds * 3);
}
