/*
 * Adds a per-instance Levels field, ForLevel, to the base decoration placer.
 */
using UnityEngine;

public class BackgroundSimpleDecorationPlacer : BackgroundDecorationPlacer
{
    public Levels ForLevel;
}
