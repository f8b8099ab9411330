/*
 * Makes a scene object's sprite, and its animator if one is assigned, follow the four-phase cycle.
 * ChangeStartLevel sets both _startLevel and CurrentLevel and picks the sprite by enum value,
 * while ChangeLevel advances one step through GetNextLevel. In play mode, OnEnable reads the phase
 * from the controller singleton, so the controller's Instance must already be set. In the editor,
 * Update reapplies the sprite when _startLevel is edited.
 */
using UnityEngine;

public class LevelVariableObject : MonoBehaviour
{
    public Animator Animator;

    [SerializeField]
    protected SpriteRenderer _spriteRenderer = default;

    [SerializeField]
    protected Sprite[] _sprites = default;

    [SerializeField]
    protected Levels _startLevel = Levels.SNOW;
    protected Levels _prevStartLevel;

    public Levels CurrentLevel { get; protected set; }

    /// <summary>
    /// The cycle runs SNOW, DAY, EVENING, NIGHT and back to SNOW; any other value also yields SNOW.
    /// </summary>
    public static Levels GetNextLevel(Levels currentLevel)
    {
        if (currentLevel == Levels.SNOW)
        {
            return Levels.DAY;
        }
        else if (currentLevel == Levels.DAY)
        {
            return Levels.EVENING;
        }
        else if (currentLevel == Levels.EVENING)
        {
            return Levels.NIGHT;
        }

        return Levels.SNOW;
    }

    public virtual void ChangeLevel()
    {
        CurrentLevel = GetNextLevel(CurrentLevel);
        ChangeStartLevel(CurrentLevel);
        ChangeLevelAnimation();
    }

    protected virtual void ChangeLevelAnimation()
    {
        if (Animator == null)
        {
            return;
        }

        Animator.SetTrigger("changingLevel");
    }

    protected void Awake()
    {
        ChangeStartLevel(_startLevel);

        // Also runs in the editor via the controller; the animator is driven only in play mode,
        // and only where one is assigned.
        if (Application.isPlaying == false || Animator == null)
        {
            return;
        }

        // The animator receives the phase as an integer before the trigger fires, so the
        // transition can read it.
        Animator.SetInteger("startLevel", (int)_startLevel);

        Animator.SetTrigger("changingLevel");
    }

    protected virtual void OnEnable()
    {
        if (Application.isPlaying == false)
        {
            return;
        }

        _startLevel = LevelVariableObjectsController.Instance.CurrentLevel;
        ChangeStartLevel(_startLevel);
        if (Animator == null)
        {
            return;
        }

        Animator.SetInteger("startLevel", (int)_startLevel);
        Animator.SetTrigger("changingLevel");
    }

    public virtual void ChangeStartLevel(Levels newLevelIndex)
    {
        _startLevel = newLevelIndex;
        CurrentLevel = newLevelIndex;
        // Recording the applied value stops Update from reapplying it until _startLevel is edited.
        _prevStartLevel = _startLevel;

        // The sprite array is indexed by the enum's integer value, so it needs an entry for every
        // phase used; a null entry clears the renderer.
        Sprite sprite = _sprites[(int)newLevelIndex];
        if (sprite == null)
        {
            _spriteRenderer.sprite = null;
            return;
        }

        _spriteRenderer.sprite = _sprites[(int)newLevelIndex];
    }

    protected virtual void Update()
    {
        // Update does work only in the editor outside play mode.
        if (Application.isEditor == false)
        {
            return;
        }

        if (Application.isPlaying)
        {
            return;
        }

        if (_startLevel == _prevStartLevel)
        {
            return;
        }

        ChangeStartLevel(_startLevel);
    }
}
