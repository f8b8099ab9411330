/*
 * Acts as the root of a hierarchy of phase-dependent objects and exposes itself through a static
 * Instance set in Awake. It forwards phase changes to every LevelVariableObject below it.
 * ExecuteInEditMode runs Awake and Update in the editor too, so editing _startLevel pushes the
 * sprite to the children. The empty OnEnable replaces the base version, which would otherwise read
 * the phase from this same controller.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelVariableObjectsController : LevelVariableObject
{
    public static LevelVariableObjectsController Instance { get; private set; }

    protected void Awake()
    {
        Instance = this;

        // Children read this value in their play-mode OnEnable, so it needs setting before they
        // are enabled.
        CurrentLevel = _startLevel;
    }

    protected override void OnEnable()
    {

    }

    public override void ChangeLevel()
    {
        CurrentLevel = GetNextLevel(CurrentLevel);

        // Includes this object itself, hence the skip below; children update their own sprites and
        // animations. A smoke controller is skipped too, as the object it forwards to is reached
        // here already.
        LevelVariableObject[] variableObjects = GetComponentsInChildren<LevelVariableObject>();
        if (variableObjects == null)
        {
            return;
        }

        foreach (LevelVariableObject item in variableObjects)
        {
            if (item.Equals(this) || item is LevelVariableSmokeController)
            {
                continue;
            }
            item.ChangeLevel();
        }
    }

    /// <summary>
    /// Unlike the base version, this sets nothing on the controller itself and only forwards to the
    /// children.
    /// </summary>
    public override void ChangeStartLevel(Levels newLevelIndex)
    {
        LevelVariableObject[] variableObjects = GetComponentsInChildren<LevelVariableObject>();
        if (variableObjects == null)
        {
            return;
        }

        foreach (LevelVariableObject item in variableObjects)
        {
            if (item.Equals(this))
            {
                continue;
            }
            item.ChangeStartLevel(newLevelIndex);
        }
    }

    protected override void Update()
    {
        if (Application.isPlaying)
        {
            return;
        }

        if (_startLevel == _prevStartLevel)
        {
            return;
        }

        // This is recorded here because this ChangeStartLevel does not set it; without it, Update
        // would call ChangeStartLevel every frame.
        _prevStartLevel = _startLevel;
        ChangeStartLevel(_startLevel);
    }
}
