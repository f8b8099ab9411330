using System;
using UnityEngine;

/// <summary>
/// Jim's own running, jumping and falling on the shared body. Like PlayerObject it sets the
/// rigidbody velocity each physics step: gravity builds up while falling and the jump force decays.
/// </summary>
public class JimBaseBehavior : AbstractJimBehavior
{
    #region Fields

    [SerializeField]
    private float _jumpForce;
    /// <summary>
    /// Seconds after the first jump in which a second tap adds 1 to the remaining jump force.
    /// </summary>
    [SerializeField]
    private float _doubleJumpWindow = 0.4f;
    /// <summary>
    /// Height above the ground line that a revived Jim falls from.
    /// </summary>
    [SerializeField]
    private float _reviveHeight;
    [SerializeField]
    private PlayerFallingChecker _fallingChecker;

    private JimBehaviourStates _state;
    private bool _standsOnGround;
    private float _currentJumpForce;
    private float _currentGravityForce;
    private bool _firstJump;
    private float _firstJumpTime;

    #endregion Fields


    #region Events

    public event Action OnFell;

    #endregion Events


    #region Methods

    public override void Init()
    {
        StandingOnGroundChecker.OnFoundGround += OnFoundGroundHandler;
        StandingOnGroundChecker.OnLostGround += OnLostGroundHandler;
        _fallingChecker.onFell += OnFellHandler;
        CreatureObject.OnDied += Crash;
        MissionInputContoller.Instance.OnTap += OnTapHandler;

        Fall();
    }

    private void OnDestroy()
    {
        if (MissionInputContoller.Instance != null)
        {
            MissionInputContoller.Instance.OnTap -= OnTapHandler;
        }
    }

    private void Run()
    {
        _state = JimBehaviourStates.RUNING;
        Animator.SetFloat("speed", 1);
        Animator.SetBool("grounded", true);
        Rigidbody.velocity = Vector2.zero;
    }

    /// <summary>
    /// Taps while paused (popups, countdown) do not jump.
    /// </summary>
    private void OnTapHandler()
    {
        if (PauseController.Instance.IsPause)
        {
            return;
        }

        JumpUp();
    }

    private void JumpUp()
    {
        if (_state == JimBehaviourStates.RUNING)
        {
            _state = JimBehaviourStates.JUMPING;
            Animator.SetTrigger("jump");
            Animator.SetBool("grounded", false);
            _currentJumpForce = _jumpForce;
            _firstJump = true;
            _firstJumpTime = Time.time;
            AudioEffectsController.Instance.PlayJumpEffect();
        }
        else if (_firstJump && _state == JimBehaviourStates.JUMPING)
        {
            _firstJump = false;
            if (Time.time - _firstJumpTime <= _doubleJumpWindow)
            {
                _currentJumpForce++;
            }
        }
    }

    private void Fall()
    {
        _state = JimBehaviourStates.FALLING;
        Animator.SetTrigger("fall");
        Animator.SetBool("grounded", false);
        _currentGravityForce = 0;
    }

    private void Crash()
    {
        _state = JimBehaviourStates.CRASHED;
        Animator.SetTrigger("crash");
        Rigidbody.velocity = Vector2.zero;
    }

    private void FixedUpdate()
    {
        if (Rigidbody == null)
        {
            return;
        }

        float speed = CreatureObject.CurrentSpeed;
        Vector2 velocity = Vector2.zero;

        if (_state == JimBehaviourStates.FALLING)
        {
            _currentGravityForce += Time.fixedDeltaTime * speed;
            velocity += Vector2.down * _currentGravityForce * speed;
        }
        else if (_state == JimBehaviourStates.JUMPING)
        {
            velocity += Vector2.up * _currentJumpForce * speed;
            _currentJumpForce -= Time.fixedDeltaTime * speed;

            if (_currentJumpForce <= 0)
            {
                if (_standsOnGround)
                {
                    Run();
                }
                else
                {
                    Fall();
                }
            }
        }

        Rigidbody.velocity = velocity;
    }

    private void OnFoundGroundHandler()
    {
        _standsOnGround = true;

        if (_state == JimBehaviourStates.FALLING)
        {
            AudioEffectsController.Instance.PlayLandingEffect();
            AudioEffectsController.Instance.PlayRunEffect(JimCtrl.Inst.GetCurrentTransform());
            Run();
        }
    }

    private void OnLostGroundHandler()
    {
        _standsOnGround = false;

        if (_state == JimBehaviourStates.RUNING)
        {
            Fall();
        }
    }

    private void OnFellHandler()
    {
        if (OnFell != null)
        {
            OnFell();
        }
    }

    /// <summary>
    /// Brings a dead Jim back: above the ground, health restored, body active again and falling.
    /// The "revive" animation's event reaches JimCtrl.OnWasRevived, which restarts the run.
    /// </summary>
    public void Revive()
    {
        Transform body = Rigidbody.transform;
        Vector3 position = body.position;
        position.y = _reviveHeight;
        body.position = position;

        CreatureObject.gameObject.SetActive(true);
        CreatureObject.RestoreHealth();

        Fall();
        Animator.SetTrigger("revive");
    }

    #endregion Methods
}
