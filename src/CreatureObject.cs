/*
 * Holds a creature's health and score and applies interactions between creatures: when another
 * CreatureObject enters the body trigger, this creature applies its own interaction value to the
 * other's health and then raises OnCollided with the other's tag. Changes go through
 * CalculeteHealth or CalculeteScore, which add either a flat amount or a percent of the maximum,
 * and then through SetHealth or SetScore, which clamp the value and raise events. At zero health,
 * damage is raised, and death too when the default death behavior is on; death disables the
 * collider and hides the main object or the collider's object. Immortal creatures ignore
 * interactions unless the caller bypasses that.
 */
using System;
using UnityEngine;

public class CreatureObject : SpeedObject
{
    public delegate void OnCollidedDelegate(string tag);
    public event Action<float, float> OnChangeHealth;
    public event Action<float, float> OnChangeScore;
    public event Action OnHealthIncrease;
    public event Action OnReceiveDamage;
    public event Action OnDied;
    public event OnCollidedDelegate OnCollided;

    [SerializeField]
    protected GameObject _mainGameObject;

    [SerializeField]
    protected bool _immortal;

    [SerializeField]
    protected float _maxHealth;

    [SerializeField]
    protected float _maxScore;

    [SerializeField]
    protected float _health;

    [SerializeField]
    protected float _score;

    [SerializeField]
    protected bool _healthInteractionValueInPercent;

    /// <summary>
    /// Amount this creature applies to others it touches; SetHealth treats a negative result as
    /// damage and a positive one as healing.
    /// </summary>
    [SerializeField]
    protected float _healthInteractionValue;

    [SerializeField]
    protected Collider2DEvents _bodyCollider;

    /// <summary>
    /// When false, reaching zero health raises damage but not death, and OnDiedHandler leaves the
    /// objects active.
    /// </summary>
    [SerializeField]
    protected bool _isDeathBehaviorDefault = true;

    public bool Immortal
    {
        get
        {
            return _immortal;
        }
        set
        {
            _immortal = value;
        }
    }

    public float MaxHealth
    {
        get
        {
            return _maxHealth;
        }
        set
        {
            _maxHealth = value;
        }
    }

    public float Health
    {
        get
        {
            return _health;
        }
    }

    public float MaxScore
    {
        get
        {
            return _maxScore;
        }
        set
        {
            _maxScore = value;
        }
    }

    public float Score
    {
        get
        {
            return _score;
        }
    }

    public float _InteractionValue
    {
        get { return _healthInteractionValue; }
    }

    public bool IsDeathBehaviorDefault
    {
        get
        {
            return _isDeathBehaviorDefault;
        }
        set
        {
            _isDeathBehaviorDefault = value;
        }
    }

    public bool isDead { get; protected set; }

    protected override void Awake()
    {
        base.Awake();

        // Subscribed once here; OnEnable only turns the collider back on.
        _bodyCollider.OnTriggerEnter2DEvent += OnBodyColliderHandler;

        _bodyCollider.enabled = true;

        isDead = false;
    }

    protected virtual void OnEnable()
    {
        // OnDiedHandler turns the collider off, so a creature that is activated again can collide
        // again.
        _bodyCollider.enabled = true;
    }

    protected virtual void OnBodyColliderHandler(Collider2D collider)
    {
        CreatureObject otherCreature = collider.GetComponent<CreatureObject>();

        if (otherCreature == null)
        {
            return;
        }

        InteractionOtherCreature(otherCreature);
        OnCollidedHandler(collider.tag);
    }

    protected virtual void InteractionOtherCreature(CreatureObject otherCreature)
    {
        otherCreature.MakeHealthInteraction(_healthInteractionValue, _healthInteractionValueInPercent);
    }

    public virtual void MakeHealthInteraction(float interactionValue, bool inPersent, bool ignorImmortal = false, bool disableReceiveDamageHandler = false)
    {
        // ignorImmortal bypasses immortality; disableReceiveDamageHandler keeps a drop in health
        // from raising OnReceiveDamage, except at zero, where SetHealth raises it anyway.
        if (_immortal && !ignorImmortal)
        {
            return;
        }

        float newHealth = CalculeteHealth(interactionValue, inPersent);
        SetHealth(newHealth, disableReceiveDamageHandler);
    }

    public virtual void MakeScoreInteraction(float interactionValue, bool inPersent, bool ignorImmortal = false)
    {
        if (_immortal && !ignorImmortal)
        {
            return;
        }

        float newScore = CalculeteScore(interactionValue, inPersent);
        SetScore(newScore);
    }

    protected virtual float CalculeteHealth(float interactionValue, bool interactionValueInPercent = false)
    {
        float newHealth = 0;

        if (!interactionValueInPercent)
        {
            newHealth = _health + interactionValue;
        }
        else
        {
            // The percent is of MaxHealth, not current health: with MaxHealth 200, health 150 and
            // a value of -25, health becomes 150 - 50 = 100.
            newHealth = _health + MaxHealth * interactionValue / 100f;
        }

        return newHealth;
    }

    protected virtual float CalculeteScore(float interactionValue, bool interactionValueInPercent = false)
    {
        float newScore = 0;

        if (!interactionValueInPercent)
        {
            newScore = _score + interactionValue;
        }
        else
        {
            newScore = _score + MaxScore * interactionValue / 100f;
        }

        return newScore;
    }

    /// <summary>
    /// Health is clamped to the range 0 to max. Reaching 0 raises damage then death; an equal value,
    /// healing at full health included, raises no event.
    /// </summary>
    protected virtual void SetHealth(float newHealthValue, bool disableReceiveDamageHandler = false)
    {
        float prevHealthValue = _health;
        // Order at zero: health event, then damage, then death, so listeners see health 0 before
        // OnDied. A creature already at 0 that takes more damage passes through this branch again
        // and raises the events again.
        if (newHealthValue <= 0)
        {
            _health = 0;
            OnChangeHealthHandler(_health, prevHealthValue);

            OnReceiveDamageHandler();
            if (IsDeathBehaviorDefault)
            {
                OnDiedHandler();
            }
        }
        else if (newHealthValue > _maxHealth && prevHealthValue < _maxHealth)
        {
            _health = _maxHealth;
            OnChangeHealthHandler(_health, prevHealthValue);

            OnHealthIncreaseHandler();
        }
        else if (newHealthValue > prevHealthValue && newHealthValue <= _maxHealth)
        {
            _health = newHealthValue;
            OnChangeHealthHandler(_health, prevHealthValue);

            OnHealthIncreaseHandler();
        }
        else if (newHealthValue < prevHealthValue)
        {
            _health = newHealthValue;
            OnChangeHealthHandler(_health, prevHealthValue);

            if (!disableReceiveDamageHandler)
            {
                OnReceiveDamageHandler();
            }
        }
    }

    protected virtual void OnChangeHealthHandler(float newHealthValue, float prevHealthValue)
    {
        if (OnChangeHealth == null)
        {
            return;
        }

        OnChangeHealth(newHealthValue, prevHealthValue);
    }

    protected virtual void OnHealthIncreaseHandler()
    {
        if (OnHealthIncrease == null)
        {
            return;
        }

        OnHealthIncrease();
    }

    /// <summary>
    /// Score only rises. A value above the maximum is capped, even when the score is already at the
    /// maximum, so the event can report equal new and previous values; a lower or equal value is
    /// ignored. Example: max 50, score 40, +20 gives 50.
    /// </summary>
    protected virtual void SetScore(float newScoreValue)
    {
        float prevScoreValue = _score;
        if (newScoreValue > _maxScore)
        {
            _score = _maxScore;

            OnChangeScoreHandler(_score, prevScoreValue);
        }
        else if (newScoreValue > prevScoreValue)
        {
            _score = newScoreValue;

            OnChangeScoreHandler(_score, prevScoreValue);
        }
    }

    protected virtual void OnChangeScoreHandler(float newScoreValue, float prevScoreValue)
    {
        if (OnChangeScore == null)
        {
            return;
        }

        OnChangeScore(newScoreValue, prevScoreValue);
    }

    protected virtual void OnReceiveDamageHandler()
    {
        if (OnReceiveDamage == null)
        {
            return;
        }

        OnReceiveDamage();
    }

    /// <summary>
    /// Also reached through Die, which leaves health unchanged. With the default death behavior
    /// off, this only marks the creature dead, disables its collider and raises OnDied.
    /// </summary>
    protected virtual void OnDiedHandler()
    {
        isDead = true;
        _bodyCollider.enabled = false;

        if (_isDeathBehaviorDefault)
        {
            if (_mainGameObject != null)
            {
                _mainGameObject.SetActive(false);
            }
            else
            {
                _bodyCollider.gameObject.SetActive(false);
            }
        }

        if (OnDied == null)
        {
            return;
        }


        OnDied();
    }

    protected virtual void OnCollidedHandler(string tag)
    {
        if (OnCollided == null)
        {
            return;
        }

        OnCollided(tag);
    }

    /// <summary>
    /// Skips the health change and the damage event.
    /// </summary>
    public void Die()
    {
        OnDiedHandler();
    }

    /// <summary>
    /// Goes through SetHealth, so a creature at 0 health rises to the maximum and raises an
    /// increase; isDead stays true and hidden objects stay hidden.
    /// </summary>
    public void RestoreHealth()
    {
        SetHealth(_maxHealth);
    }
}
