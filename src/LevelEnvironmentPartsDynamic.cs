/*
 * Builds a running level from randomly picked environment part prefabs, grouped by phase (snow,
 * day, evening, night) and by difficulty folder under Resources. Awake loads the four pools for
 * the current difficulty. InstantiateNextPart picks the pool when a phase starts, adds a prefab
 * not yet used in that phase, and after the last regular part adds that phase's transition prefab.
 * One trigger advances the phase and starts its parts; another tells the
 * LevelVariableObjectsController singleton to change the visuals. A timed coroutine chain raises
 * the difficulty and reloads the pools.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class LevelEnvironmentPartsDynamic : LevelEnvironmentParts
{
    private List<GameObject> _partsPrefabsAll;
    /// <summary>
    /// Counts the regular parts added in the current phase; 0 marks a phase start, where
    /// InstantiateNextPart chooses the pool.
    /// </summary>
    [SerializeField] private int _indexLevelParts = 0;
    /// <summary>
    /// Holds indices into the current pool used this phase, so picks avoid repeats; it is cleared
    /// when the phase changes.
    /// </summary>
    private List<int> _prefabIndexs;
    [SerializeField]
    private Collider2DEvents _onGenerateNextLavel;
    [SerializeField]
    private Collider2DEvents _onChangeLevel;

    [SerializeField]
    private LevelEnvironmentPart _prefabTransitionFromSnowToDay;
    [SerializeField]
    private LevelEnvironmentPart _prefabTransitionFromDayToEvening;
    [SerializeField]
    private LevelEnvironmentPart _prefabTransitionFromEveningToNight;
    [SerializeField]
    private LevelEnvironmentPart _prefabTransitionFromNightToSnow;
    private List<GameObject> snowPart;
    private List<GameObject> nightPart;
    private List<GameObject> eveningPart;
    private List<GameObject> dayPart;
    private Levels _currentLevel = Levels.NIGHT;
    /// <summary>
    /// With 3, parts are added at counts 0, 1 and 2, and the transition goes in at 2 because 2 + 1
    /// == 3. From count 3 on, the inherited next-part trigger is ignored.
    /// </summary>
    private int _countLevelParts = 3;
    [Space(10), SerializeField]
    private int[] _timeDifficultyInSec;

    private int _degreeDifficulty;

    private void Awake()
    {
        // Loads the current difficulty's folders: folder 0 here, before Init, and the next folder
        // again at each step of ChangingDegreeDifficulty.
        snowPart = Resources.LoadAll<GameObject>("EnvironmentParts/Snow/" + _degreeDifficulty).ToList();
        nightPart = Resources.LoadAll<GameObject>("EnvironmentParts/Night/" + _degreeDifficulty).ToList();
        eveningPart = Resources.LoadAll<GameObject>("EnvironmentParts/Evening/" + _degreeDifficulty).ToList();
        dayPart = Resources.LoadAll<GameObject>("EnvironmentParts/Day/" + _degreeDifficulty).ToList();
    }
    
    public override void Init()
    {
        _onGenerateNextLavel.OnTriggerEnter2DEvent += OnGenerateNextLavelHandler;
        _onChangeLevel.OnTriggerEnter2DEvent += OnChangeLavelHandler;
        _prefabIndexs = new List<int>();
        // Seeds Unity's shared generator from the clock, so part order differs between runs; this
        // also affects other UnityEngine.Random callers.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);

        _indexLevelParts = 0;

        base.Init();
        _degreeDifficulty = 0;
        WaitNextDegreeDifficulty();
    }

    protected override void InstantiateNextPart()
    {
        if (_indexLevelParts == 0)
        {
            LoadPartsPrefabs();
        }
        GenarateNextPart();

        base.InstantiateNextPart();


        if (_indexLevelParts + 1 == _countLevelParts)
        {
            AddTransitionsPart();
        }
        _indexLevelParts++;

        base.InstantiateNextPart();
    }

    private void LoadPartsPrefabs()
    {
        // Turns an enum name such as EVENING into Evening to match the case labels. For any other
        // name the previous pool is kept, and the error is logged only if that pool is empty.
        string currentlevel = _currentLevel.ToString().Substring(0, 1) + _currentLevel.ToString().Substring(1).ToLower();
        switch (currentlevel)
        {
            case "Snow":
                _partsPrefabsAll = snowPart;
                break;
            case "Day":
                _partsPrefabsAll = dayPart;
                break;
            case "Evening":
                _partsPrefabsAll = eveningPart;
                break;
            case "Night":
                _partsPrefabsAll = nightPart;
                break;
            default:
                if (_partsPrefabsAll.Count == 0)
                {
                    Debug.LogError("Не удалось загрузить часть уровня! " +
                      $"Папка \"Prefabs/EnvironmentParts/Resources/EnvironmentParts/{currentlevel}/{_degreeDifficulty}\" не существует или не содержит частей уровня.");
                }
                break;
        }
    }
    private void GenarateNextPart()
    {
        // The int overload of Range excludes the upper bound. A used index is redrawn until the
        // used list is as long as the pool; after that a repeat is accepted. For example, a pool
        // of 2 with 0 and 1 already used takes whatever is drawn, and the repeat is recorded too.
        int index = UnityEngine.Random.Range(0, _partsPrefabsAll.Count);
        while (_prefabIndexs.Contains(index))
        {
            if (_prefabIndexs.Count >= _partsPrefabsAll.Count)
            {
                break;
            }
            index = UnityEngine.Random.Range(0, _partsPrefabsAll.Count);
        }
        _prefabIndexs.Add(index);
        LevelEnvironmentPart partPrefab = _partsPrefabsAll[index].GetComponent<LevelEnvironmentPart>();
        _partsPrefabs.Add(partPrefab);
    }

    private void AddTransitionsPart()
    {
        // The transition matches the phase now ending and leads into the phase GetNextLevel
        // returns next.
        switch (_currentLevel)
        {
            case Levels.SNOW:
                _partsPrefabs.Add(_prefabTransitionFromSnowToDay);
                break;
            case Levels.DAY:
                _partsPrefabs.Add(_prefabTransitionFromDayToEvening);
                break;
            case Levels.EVENING:
                _partsPrefabs.Add(_prefabTransitionFromEveningToNight);
                break;
            case Levels.NIGHT:
                _partsPrefabs.Add(_prefabTransitionFromNightToSnow);
                break;
        }
    }


    private void OnGenerateNextLavelHandler(Collider2D collider)
    {
        _currentLevel = LevelVariableObject.GetNextLevel(_currentLevel);
        // Resetting the count before InstantiateNextPart makes it load the new phase's pool and
        // start picking from scratch.
        _indexLevelParts = 0;
        _prefabIndexs.Clear();

        InstantiateNextPart();
    }

    private void OnChangeLavelHandler(Collider2D collider)
    {
        LevelVariableObjectsController.Instance.ChangeLevel();
    }

    protected override void OnGenerateNextPartHandler(Collider2D collider)
    {
        // Once all of the phase's parts are added, further parts come only through the
        // phase-change trigger.
        if (_indexLevelParts >= _countLevelParts)
        {
            return;
        }

        base.OnGenerateNextPartHandler(collider);
    }


    private void WaitNextDegreeDifficulty()
    {
        StartCoroutine(ChangingDegreeDifficulty());
    }

    private IEnumerator ChangingDegreeDifficulty()
    {
        // With times 30 and 60, it waits 30 s, moves to difficulty 1 and reloads. It then waits 60
        // s; the increment reaches 2 == Length, so it steps back to 1 and the chain ends at the
        // last level.
        if (_timeDifficultyInSec.Length == 0)
        {
            Debug.LogError("Массив \"Time Difficulty In Sec\" должен содержать хотя бы один элемент.");
            yield break;
        }
        yield return new WaitForSeconds(_timeDifficultyInSec[_degreeDifficulty]);
        if (_timeDifficultyInSec.Length == ++_degreeDifficulty)
        {
            _degreeDifficulty--;
            yield break;
        }

        // Reloads the pieces from the new difficulty's folders and repoints the pool at the current
        // phase without touching the used indices.
        Awake();
        LoadPartsPrefabs();

        // Starts a fresh coroutine for the next step rather than looping.
        WaitNextDegreeDifficulty();
    }
}
