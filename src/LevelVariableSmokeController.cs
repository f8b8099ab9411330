/*
 * Forwards level changes to another LevelVariableObject on the same game object and advances its
 * own CurrentLevel on ChangeLevel. In the editor, Update watches _startLevel and passes a changed
 * value to that other component; during play, Update does nothing.
 */
using UnityEngine;

public class LevelVariableSmokeController : LevelVariableObject
{
    private LevelVariableObject variableObject;

    protected void Awake()
    {
        CurrentLevel = _startLevel;
        // Skips this very component, since it is itself a LevelVariableObject.
        variableObject = System.Array.Find(GetComponents<LevelVariableObject>(), item => item != this);
    }

    public override void ChangeLevel()
    {
        CurrentLevel = LevelVariableObject.GetNextLevel(CurrentLevel);

        // Without another component, only this object's own level advances.
        if (variableObject == null)
        {
            return;
        }

        variableObject.ChangeLevel();
    }

    public override void ChangeStartLevel(Levels newLevelIndex)
    {
        if (variableObject == null)
        {
            return;
        }

        variableObject.ChangeStartLevel(newLevelIndex);
    }

    protected override void Update()
    {
        if (Application.isPlaying)
        {
            return;
        }

        if (_startLevel != _prevStartLevel)
        {
            _prevStartLevel = _startLevel;
            ChangeStartLevel(_startLevel);
        }
    }
}
