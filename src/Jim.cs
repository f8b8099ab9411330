/*
 * Sets up the player character and is the one place other code listens to it. Init picks the first
 * active child as the current transform, or spawns one from AbilitiesFactory if there is none. It
 * copies that child's box collider onto the root, starts the child JimCtrl with the root
 * Rigidbody2D and then attaches the ability behaviours. Health, score, damage, fall, death and
 * collision events from the controller are re-raised through this component's own events. Each
 * late update it also measures horizontal distance from the starting x unless the game is paused.
 */
using System;
using UnityEngine;

public class Jim : MonoBehaviour
{
    [SerializeField]
    private JimCtrl _jimCtrl;

    public JimCtrl Controller
    {
        get { return _jimCtrl; }
    }



    /// <summary>
    /// Health and MaxHealth read through the controller, so they are only valid once that
    /// controller has been set, which Init does from the children.
    /// </summary>
    public float Health { get { return _jimCtrl.CreatureObject.Health; } }
    public float MaxHealth { get { return _jimCtrl.CreatureObject.MaxHealth; } }

    /// <summary>
    /// Signed x offset from the start position: starting at x 2 and now at 12.5 gives 10.5, and
    /// moving left of the start gives a negative value.
    /// </summary>
    public float DistanceTraveled { get; private set; }
    private float _jimStartPosition;

    public event Action<float, float> OnChangeHealth;
    public event Action<float, float> OnChangeScore;
    public event Action OnReceiveDamage;
    public event Action OnFell;
    public event Action OnDied;
    public event CreatureObject.OnCollidedDelegate OnCollided;

    public enum Transfroms { Base = 1, Rocket = 2, Rollers = 3, Scooter = 4, Skate = 5 }

    void Start()
    {
        _jimStartPosition = transform.position.x;
    }

    private void LateUpdate()
    {
        // While paused the distance keeps its last value instead of following the transform.
        if (!PauseController.Instance.IsPause) {
            DistanceTraveled = transform.position.x - _jimStartPosition;
        }
    }

    /// <summary>
    /// Order matters. The transform child may be instantiated by LoadTransform, so it must exist
    /// before GetComponentInChildren looks for JimCtrl. JimCtrl.Init stores the rigidbody that
    /// every later AddBehavior hands on, so LoadBehaviours comes last.
    /// </summary>
    public void Init()
    {
        //Transform
        LoadTransform();

        //Controller
        _jimCtrl = GetComponentInChildren<JimCtrl>();

        Rigidbody2D rigidbody = GetComponent<Rigidbody2D>();

        _jimCtrl.Init(rigidbody);

        _jimCtrl.CreatureObject.OnChangeHealth += OnChangeHealthHandler;
        _jimCtrl.CreatureObject.OnChangeScore += OnChangeScoreHandler;
        _jimCtrl.CreatureObject.OnReceiveDamage += OnReceiveDamageHandler;
        _jimCtrl.BaseBehavior.OnFell += OnFellHandler;
        _jimCtrl.CreatureObject.OnDied += OnDiedHandler;
        _jimCtrl.CreatureObject.OnCollided += OnCollidedHandler;

        LoadBehaviours();
    }

    /// <summary>
    /// Only the first active child counts; later active children are ignored. A spawned prefab
    /// keeps the prefab's name instead of Unity's "(Clone)" suffix.
    /// </summary>
    private void LoadTransform()
    {
        GameObject currentTransform = null;

        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;

            if (!child.activeInHierarchy)
                continue;

            currentTransform = child;

            break;
        }

        if (currentTransform == null)
        {
            GameObject jimTransformPrefab = AbilitiesFactory.GetActiveJimTransformPrefab();

            currentTransform = Instantiate(jimTransformPrefab, transform);
            currentTransform.name = jimTransformPrefab.name;
        }

        // The child's collider must be a BoxCollider2D or the cast throws. Its size and offset are
        // copied to a new collider on the root, and then the child's collider and helper are
        // destroyed, so the root collider is the one in use.
        JimTransformCollider jimTransformCollider = currentTransform.GetComponent<JimTransformCollider>();

        BoxCollider2D boxCollider = (BoxCollider2D)jimTransformCollider.Collider2D;
        BoxCollider2D newBoxCollider = gameObject.AddComponent<BoxCollider2D>();

        newBoxCollider.size = boxCollider.size;
        newBoxCollider.offset = boxCollider.offset;

        jimTransformCollider.Disable();
    }
    //attach
    private void LoadBehaviours()
    {
        GameObject[] behaviorPrefabs = AbilitiesFactory.GetJimBehaviorsPrefabs();

        foreach (GameObject behaviorPrefab in behaviorPrefabs)
        {
            _jimCtrl.AddBehavior(behaviorPrefab);
        }
    }

    /// <summary>
    /// These relays call the public events without a null check, so a listener must be subscribed
    /// before the creature raises them.
    /// </summary>
    private void OnChangeHealthHandler(float newHealthValue, float prevHealthValu)
    {
        OnChangeHealth(newHealthValue, prevHealthValu);
    }

    private void OnChangeScoreHandler(float newScoreValue, float prevScoreValue)
    {
        OnChangeScore(newScoreValue, prevScoreValue);
    }

    private void OnReceiveDamageHandler()
    {
        OnReceiveDamage();
    }

    private void OnFellHandler()
    {
        OnFell();
    }

    private void OnDiedHandler()
    {
        OnDied();
    }

    /// <summary>
    /// Collisions pass on only while the creature is not immortal. The one exception is the
    /// "WaterDrop" tag, which passes even during the immortality window set after damage.
    /// </summary>
    protected virtual void OnCollidedHandler(string tag)
    {
        if (OnCollided == null)
            return;

        if (!_jimCtrl.CreatureObject.Immortal || tag == "WaterDrop")
        {
            OnCollided(tag);
        }
    }
}
