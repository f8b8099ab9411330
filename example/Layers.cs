// The host example's physics layers and which of them meet (the project's collision matrix).
using UnityEngine;

namespace Example
{
    public static class Layers
    {
        public const int Ground = 8, Jim = 9, JimBox = 10, JimFeet = 11, Items = 12, Placers = 13, RandomPlacers = 14,
            DecorPlacers = 15, PartMarker = 16, TransitionMarker = 17, Triggers = 18, PlatformEdge = 19, Parallax = 20,
            LevelDisabler = 21, PlacerSensor = 22, RandomPlacerSensor = 23, DecorSensor = 24, ItemSensor = 25,
            PartSensor = 26, LevelSensor = 27;

        public static void Register()
        {
            Host.LayerCollisions.Clear();
            Host.LayerCollisions.UnionWith(new[]
            {
                (Jim, Items), (Jim, Triggers), (JimFeet, PlatformEdge), (PlacerSensor, Placers),
                (RandomPlacerSensor, RandomPlacers), (DecorSensor, DecorPlacers), (ItemSensor, Items),
                (PartSensor, PartMarker), (LevelSensor, TransitionMarker), (Parallax, LevelDisabler)
            });
        }
    }
}
