/*
 * Moves the character by setting its Rigidbody2D velocity every physics step from a state:
 * running, jumping, falling, crashed or idle. Calls such as JumpUp and Fall set the state, and so
 * do the ground checker's found and lost events. A fall accelerates downward from rest, and a jump
 * pushes up with a force that shrinks each step until it hits zero and the fall begins. While
 * active and moving, Update drains health in step with speed, and a coroutine adds 3 score every
 * second. Start puts it into a fall, and landing switches it to Run.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PlayerObject : CreatureObject
{
    [SerializeField]
    private Animator Animator;
    [SerializeField]
    public Rigidbody2D Rigidbody;
    [SerializeField]
    private float JumpForse;
    [SerializeField]
    private JimBehaviourStates state;
    [SerializeField]
    private float _waterConsumptionSpeed;
    [SerializeField]
    private float _scoreConsumptionSpeed;

    private bool _stansOnGrounded;
    private bool _stansOnPlatform;
    private Vector2 _vectorUp;
    private Vector2 _vectorDown;

    private float _currentJumpForce;
    private float _currentGravityForce;

    [SerializeField]
    private PlayerGroundChecker _standingOnGroundChecker;

    protected override void Awake()
    {
        base.Awake();

        _vectorUp = Vector2.up;
        _vectorDown = Vector2.down;

        _standingOnGroundChecker.OnFoundGround += onFoundGroundHandler;
        _standingOnGroundChecker.OnLostGround += onLostGroundHandler;

        // The coroutine starts a fresh copy of itself after each award, so score keeps coming
        // every second whatever _isActive is.
        StartCoroutine(AddingScoreEverySecond());
    }

    protected void Start()
    {
        Fall();
    }

    /// <summary>
    /// Velocity is zeroed, and in this state FixedUpdate keeps it at zero.
    /// </summary>
    public void Run()
    {
        setState(JimBehaviourStates.RUNING);
        Animator.SetFloat("speed", 1);
        Animator.SetBool("grounded", true);
        Rigidbody.velocity = Vector3.zero;
    }

    /// <summary>
    /// Double jump: a second JumpUp within 0.4 s of the first adds 1 to the remaining jump force.
    /// For example, JumpForse 10 decayed to 9.2 becomes 10.2. The first flag is cleared on that
    /// second press whether or not it came in time, so each jump gets one try.
    /// </summary>
    private bool first_jump = false;
    private float timer_double_jump;
    private float _doubleJumpWindow = 0.4f;
    public void JumpUp()
    {
        if (state == JimBehaviourStates.RUNING)
        {
            setState(JimBehaviourStates.JUMPING);
            Animator.SetTrigger("jump");
            Animator.SetBool("grounded", false);
            _currentJumpForce = JumpForse;
            first_jump = true;
            timer_double_jump = Time.time;
        }
        else if (first_jump && state == JimBehaviourStates.JUMPING)
        {
            first_jump = false;
            if ((Time.time - timer_double_jump) <= _doubleJumpWindow)
            {
                _currentJumpForce++;
            }
        }
    }

    /// <summary>
    /// When the jump force runs out on the ground, the state stays JUMPING instead of falling.
    /// </summary>
    public void FallDownAfterJumpUp()
    {
        if (!_stansOnGrounded && !_stansOnPlatform)
        {
            Fall();
        }
    }

    public void JumpingOff()
    {
        if (_stansOnPlatform)
        {
            Fall();
        }
    }

    public void Fall()
    {
        setState(JimBehaviourStates.FALLING);
        Animator.SetTrigger("fall");
        Animator.SetBool("grounded", false);
        // The gravity force is reset, so each fall starts from zero downward speed.
        _currentGravityForce = 0;
    }

    protected void FixedUpdate()
    {
        if (!_isActive)
            return;

        // Velocity is rebuilt from zero each step, so running, crashed and idle states hold the
        // body still and any other velocity is overwritten.
        Vector2 velocity = Vector2.zero;

        if (state == JimBehaviourStates.FALLING)
        {
            // With CurrentSpeed 1 and a 0.02 s step, the force grows by 0.02 per step, reaching 1
            // unit/s down after 50 steps. Speed enters twice, so at speed 2 the fall is four times
            // as fast.
            _currentGravityForce += Time.fixedDeltaTime * CurrentSpeed;

            velocity += _vectorDown * _currentGravityForce * CurrentSpeed;
        }
        else if (state == JimBehaviourStates.JUMPING)
        {
            velocity += _vectorUp * _currentJumpForce * CurrentSpeed;

            // With JumpForse 10, speed 1 and a 0.02 s step, the upward push lasts 500 steps before
            // the force reaches zero.
            _currentJumpForce -= Time.fixedDeltaTime * CurrentSpeed;

            if (_currentJumpForce <= 0)
            {
                FallDownAfterJumpUp();
            }
        }

        Rigidbody.velocity = velocity;
    }

    public void Crash()
    {
        setState(JimBehaviourStates.CRASHED);
        Animator.SetTrigger("crash");
    }


    private void onFoundGroundHandler()
    {
        _stansOnGrounded = true;

        // Landing switches to Run only from a fall; touching ground mid-jump keeps the jump going.
        if (state == JimBehaviourStates.FALLING)
        {
            Run();
        }
    }

    private void onLostGroundHandler()
    {
        _stansOnGrounded = false;

        // Walking off an edge while running starts a fall.
        if (state == JimBehaviourStates.RUNING)
        {
            Fall();
        }
    }


    void Update()
    {
        if (!_isActive)
            return;

        if (state == JimBehaviourStates.RUNING || state == JimBehaviourStates.JUMPING || state == JimBehaviourStates.FALLING)
        {

            // For example, _waterConsumptionSpeed 0.5 at _currentSpeed 2 drains about 1 health per
            // second; idle and crashed states drain nothing.
            float consumption = _waterConsumptionSpeed * _currentSpeed * Time.deltaTime;
            MakeHealthInteraction(-consumption, false, false, false);
        }
    }

    IEnumerator AddingScoreEverySecond()
    {
        yield return new WaitForSeconds(1);

        MakeScoreInteraction(3, false, false);

        StartCoroutine(AddingScoreEverySecond());
    }

    public void Stand()
    {
        setState(JimBehaviourStates.IDLE);

        Animator.SetFloat("speed", 0);
    }

    void setState(JimBehaviourStates state)
    {
        this.state = state;
    }
}
