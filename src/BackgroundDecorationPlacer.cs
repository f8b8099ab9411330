/*
 * When converted, creates a game object from Prefab, or does nothing if no prefab is set.
 */
using UnityEngine;

public class BackgroundDecorationPlacer : Placer
{
    public override void ConvertToGameObject()
    {
        if (Prefab == null)
        {
            return;
        }

        CreateGameObject(Prefab);
    }
}
