/*
 * Hands the character's shared parts to each behaviour: the animator, rigidbody, ground checker,
 * creature object and base behaviour. The base behaviour gets them in Init and each added prefab
 * instance in AddBehavior. It answers damage with a hurt trigger and one second of immortality.
 * When a death event component is assigned, it routes that component's death call to the
 * creature's Die and its revival call to adding the post-revival behaviour.
 */
using System;
using System.Collections;
using UnityEngine;

public class JimCtrl : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each instance's Awake, so it refers to the most recently awakened controller.
    /// </summary>
    public static JimCtrl Inst;
    private void Awake()
    {
        Inst = this;
    }

    [SerializeField]
    private Transform _behaviorsContainer;
    [SerializeField]
    private AbstractJimBehavior _baseBehavior;
    [SerializeField]
    private CreatureObject _creatureObject;
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    public Rigidbody2D _rigidbody;
    [SerializeField]
    private PlayerGroundChecker _standingOnGroundChecker;
    [SerializeField]
    private float _waterConsumptionSpeed;
    [SerializeField]
    private float _scoreConsumptionSpeed;
    [SerializeField]
    private JimDeathEvent _onDiedEvent;

    public CreatureObject CreatureObject { get { return _creatureObject; } }

    public JimBaseBehavior BaseBehavior { get { return (JimBaseBehavior)_baseBehavior; } }

    public event Action OnRunAfterRevival;

    /// <summary>
    /// Must run before AddBehavior, because InitBahavior gives each behaviour the rigidbody stored
    /// here. The death event hookup is optional and skipped when none is assigned.
    /// </summary>
    public void Init(Rigidbody2D rigidbody)
    {
        _rigidbody = rigidbody;

        _creatureObject.OnReceiveDamage += OnReceiveDamageHandler;

        InitBahavior(_baseBehavior);

        if (_onDiedEvent != null)
        {
            _onDiedEvent.OnDied += _baseBehavior.CreatureObject.Die;
            _onDiedEvent.OnWasRevived += OnWasRevived;
        }
    }

    /// <summary>
    /// Setting transform.parent keeps the world transform, so the local scale is reset to the
    /// prefab's own value to make the behaviour scale relative to the container.
    /// </summary>
    public void AddBehavior(GameObject behaviorPrefab)
    {
        GameObject behaviorGO = Instantiate(behaviorPrefab);
        behaviorGO.name = behaviorPrefab.name;

        behaviorGO.transform.parent = _behaviorsContainer;
        behaviorGO.transform.position = _behaviorsContainer.position;
        behaviorGO.transform.localScale = behaviorPrefab.transform.localScale;

        AbstractJimBehavior behavior = behaviorGO.GetComponent<AbstractJimBehavior>();

        InitBahavior(behavior);
    }

    /// <summary>
    /// Every behaviour gets the same references before its own Init runs, so Init can already use
    /// them.
    /// </summary>
    private void InitBahavior(AbstractJimBehavior behavior)
    {
        behavior.Animator = _animator;
        behavior.Rigidbody = _rigidbody;
        behavior.StandingOnGroundChecker = _standingOnGroundChecker;
        behavior.CreatureObject = _creatureObject;
        behavior.BaseBehavior = _baseBehavior;

        behavior.Init();
    }

    private void OnReceiveDamageHandler()
    {
        // A creature at zero or less health gets no hurt trigger and no immortality window.
        if (_baseBehavior.CreatureObject.Health <= 0)
            return; //DIDE

        _animator.SetTrigger("receive_damage");

        // Immortality lasts one second. Each hit starts its own timer, and whichever timer ends
        // first sets it back to false.
        _creatureObject.Immortal = true;

        StartCoroutine(StopReceiveDamageEffect());
    }

    IEnumerator StopReceiveDamageEffect()
    {
        yield return new WaitForSeconds(1f);

        _creatureObject.Immortal = false;
    }

    /// <summary>
    /// Takes the same path as any added behaviour. OnRunAfterRevival is then invoked with no null
    /// check, so it needs a listener.
    /// </summary>
    public void OnWasRevived()
    {
        GameObject behaviorPrefab = AbilitiesFactory.GetJimImmortalAterRevivalBehaviorPrefab();
        AddBehavior(behaviorPrefab);

        OnRunAfterRevival();
    }

    /// <summary>
    /// Expects a '~' in the object name with a Transfroms member name after it, so "Jim~Rocket"
    /// gives Rocket. A name without '~' throws IndexOutOfRangeException, and an unknown member name
    /// makes Enum.Parse throw ArgumentException.
    /// </summary>
    public Jim.Transfroms GetCurrentTransform()
    {
        string[] strings = gameObject.name.Split('~');
        string currentTransformName = strings[1];

        return (Jim.Transfroms)System.Enum.Parse(typeof(Jim.Transfroms), currentTransformName);
    }
}
