/*
 * Drives the player character each frame: it merges on-screen button flags with keyboard keys and
 * builds a signed horizontal speed that ramps up, decays, or plays a turn-around slide. It also
 * handles jumps and spring launches, then applies damping and gravity and moves through
 * CharacterController2D, reading the resulting velocity back. Power-up state (star, flower, large
 * body) decides what a dangerous hit does: drop a bonus, shrink, or die. Timed effects run through
 * DOTween sequences and Invoke callbacks. The Scaler on the same object does the blinking and
 * resizing. Body size and flower state are restored from PrefManager in Awake.
 */
using DG.Tweening;
using Prime31;
using UnityEngine;

/// <summary>
/// Update writes IDLE, RUNNING and JUMPING. Any frame off the ground forces JUMPING. Fire and
/// IsJumping read it.
/// </summary>
public enum CharacterState
{
    IDLE = 0,
    RUNNING = 1,
    FALL = 2,
    JUMPING = 3,
    SLAME_DOWN = 4
}

/// <summary>
/// LARGE picks the big jump sound and makes a hit shrink the player instead of killing; it is
/// restored from PrefManager on load.
/// </summary>
public enum BodyState
{
    SMALL = 0,
    LARGE = 1
}

public class Player : MonoBehaviour
{
    #region Input state trackers

    /// <summary>
    /// Set from outside, such as by on-screen buttons. Update reads only the ...Down flags for
    /// right, left, down, jump and fire, each next to its keyboard key.
    /// </summary>
    public bool keyRightPress { get; set; }
    public bool keyLeftPress { get; set; }
    public bool keyDownPress { get; set; }
    public bool keyUpPress { get; set; }
    public bool keyDownDown { get; set; }
    public bool keyUpDown { get; set; }
    public bool keyRightDown { get; set; }
    public bool keyLeftDown { get; set; }
    public bool keyJumpPress { get; set; }
    public bool keyJumpDown { get; set; }
    public bool keyFirePress { get; set; }
    public bool keyFireDown { get; set; }

    #endregion

    /// <summary>
    /// Grows by accelerationRatio per second while a direction is held and resets to 1 from rest,
    /// so the speed ramp steepens over time. At 60 fps from rest, the first frame gives 1 + 2.5/60
    /// ≈ 1.042 and a speed of 0.1 + 1.042/60 ≈ 0.117.
    /// </summary>
    private float accelerationUp;

    public BodyState bodyState;
    private bool isStarBonus;
    private bool isFlowerBonus;

    public Transform fireBallPosRight;
    public Transform fireBallPosJumpRight;

    public Transform fireBallPosLeft;
    public Transform fireBallPosJumpLeft;

    /// <summary>
    /// Negative. The jump launch speed is sqrt(2 * jumpHeight * -gravity); with 3 and -25 that is
    /// sqrt(150) ≈ 12.25 units/s.
    /// </summary>
    public float gravity = -25f;
    public float runSpeed = 4f;
    public float groundDamping = 20f; // how fast do we change direction? higher means faster
    /// <summary>
    /// Used as the Lerp rate when not grounded: at 60 fps t = 5/60 ≈ 0.083 per frame, against 20/60
    /// ≈ 0.33 on the ground, so steering in the air is much slower.
    /// </summary>
    private float inAirDamping = 5f;
    public float jumpHeight = 3f;

    private bool isEntering;

    /// <summary>
    /// Lies in [-1, 1] while walking and is multiplied by runSpeed to give the target velocity. A
    /// slide sets it to ±0.5, pointing against the new key.
    /// </summary>
    private float normalizedHorizontalSpeed;

    private CharacterController2D _controller;
    public tk2dSpriteAnimator animator;
    private RaycastHit2D _lastControllerColliderHit;
    /// <summary>
    /// Replaced after every move by the controller's reported velocity, so collisions are reflected
    /// in it on the next frame.
    /// </summary>
    private Vector3 _velocity;

    /// <summary>
    /// The direction of the last grounded run. It detects a reversal that starts a slide, picks the
    /// decay direction, and is passed to Scaler.
    /// </summary>
    private bool isLeft = false;
    private CharacterState state;

    /// <summary>
    /// Per-second rate at which accelerationUp grows while a direction is held.
    /// </summary>
    private float accelerationRatio = 2.5f; // m/s
    /// <summary>
    /// Rate of decay toward zero with no key held: from full speed 1, zero is reached after 1/8 =
    /// 0.125 s.
    /// </summary>
    private float accelerationDown = 8f;
    /// <summary>
    /// Rate at which the slide pushes the speed toward the newly pressed direction.
    /// </summary>
    private float accelerationSlide = 7f;


    private Transform myTransform;

    /// <summary>
    /// ForceJump and ForceMoving share the single force field, so whichever call comes last sets
    /// the value both paths read.
    /// </summary>
    private bool forceJump = false;
    private bool forceMoving = false;
    private Vector2 force;
    public float speed;

    public bool FaceLeft
    {
        get
        {
            return isLeft;
        }
    }

    private tk2dSprite sprite;
    private Scaler scaler;

    /// <summary>
    /// True during the 1 s grow or shrink; OnDangerousCollide ignores hits while it is set.
    /// </summary>
    private bool isGrowing = false;

    private bool isDeath = false;
    private bool isWin = false;

    private EntryPipe currentEntry = null;
    private PipeMovement playerTween;

    /// <summary>
    /// Stops Blinking from starting a second 2 s sequence while one is already running.
    /// </summary>
    private bool isBlinking;

    /// <summary>
    /// The first flag keeps run and idle clips from replacing the fire clip; the second gates Fire
    /// itself. Both are set back to true 0.26 s after a shot.
    /// </summary>
    private bool isFireAnimationFinish = true;
    private bool isFireDelayFinish = true;

    private Vector3 currentScale;
    private HudManager command;

    /// <summary>
    /// Components come from this GameObject and HudManager from the scene. LoadPlayerState runs
    /// last because it uses scaler and command, which are assigned above it.
    /// </summary>
    private void Awake()
    {
        animator = GetComponent<tk2dSpriteAnimator>();
        sprite = GetComponent<tk2dSprite>();
        currentScale = sprite.scale;
        playerTween = GetComponent<PipeMovement>();
        _controller = GetComponent<CharacterController2D>();
        scaler = GetComponent<Scaler>();
        command = FindObjectOfType<HudManager>();

        animator.AnimationEventTriggered = HandleAnimationEvent;

        myTransform = transform;
        myCollider2D = GetComponent<Collider2D>();

        LoadPlayerState();
    }

    private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
    }

    /// <summary>
    /// Ends the extra force.x that Update adds to the horizontal target.
    /// </summary>
    public void ReleaseMoving()
    {
        forceMoving = false;
    }

    protected bool hasRight()
    {
        Vector2 pos = myTransform.position;
        pos.x += 0.31f;
        var hit = Physics2D.Raycast(pos, Vector2.right, 1f);
        return hit.collider != null;
    }

    /// <summary>
    /// Until ReleaseMoving is called, force.x is added to the target horizontal velocity every
    /// frame; force.y is not used on this path.
    /// </summary>
    public void ForceMoving(Vector2 force)
    {
        this.force = force;
        forceMoving = true;
    }

    /// <summary>
    /// While the flag is set, Update overwrites both velocity components every frame and schedules
    /// another ReleaseForceJump 0.1 s ahead; the first one to run clears the flag.
    /// </summary>
    public void ForceJump(Vector2 force)
    {
        forceJump = true;
        this.force = force;
        SoundManager.Instance.playSfx("jump_force");
    }

    /// <summary>
    /// Zeroes only the walking speed; the Lerp in Update then eases the actual velocity down over
    /// the next frames.
    /// </summary>
    public void ForceStopOnMoveOutPipe()
    {
        normalizedHorizontalSpeed = 0;
    }

    private void ReleaseForceJump()
    {
        forceJump = false;
    }

    private bool isFaceRight = true;

    /// <summary>
    /// Order per frame: pause key, early return on death or win, fire, then either the forced
    /// launch or input-driven walking, sliding and jumping. After that come the airborne override,
    /// damping, gravity, drop-through, and the move.
    /// </summary>
    private void Update()
    {
        // Checked before the death and win return, so pause still works in those states.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Utils.ShowPause();
        }

        if (isDeath || isWin)
        {
            return;
        }

        if (keyFireDown || Input.GetKeyDown(KeyCode.A))
        {
            Fire();
        }

        // A launch height h gives speed sqrt(2h * 25). For example, force (2, 4) gives x =
        // sqrt(100) = 10 and y = sqrt(200) ≈ 14.14. Walking and jumping input are skipped while
        // this runs.
        if (forceJump)
        {
            _velocity.y = Mathf.Sqrt(2f * force.y * -gravity);
            _velocity.x = Mathf.Sqrt(2f * force.x * -gravity);
            state = CharacterState.JUMPING;
            Invoke("ReleaseForceJump", 0.1f);
        }
        else
        {
            // A false slideFinish means a turn-around slide is running; direction keys are ignored
            // until it ends.
            if (slideFinish)
            {
                if (keyRightDown || Input.GetKey(KeyCode.RightArrow))
                {
                    isFaceRight = true;

                    // The exact-zero check catches a start from rest, including after a wall stops
                    // the controller. It kicks the speed to 0.1 and resets the ramp.
                    if (_velocity.x == 0)
                    {
                        accelerationUp = 1;
                        normalizedHorizontalSpeed = 0.1f;
                    }

                    // Ramps up until the speed reaches 1, then clamps it there.
                    if (normalizedHorizontalSpeed < 1)
                    {
                        accelerationUp += accelerationRatio * Time.deltaTime;
                        normalizedHorizontalSpeed += accelerationUp * Time.deltaTime;
                    }
                    else
                    {
                        normalizedHorizontalSpeed = 1;
                    }

                    // Faces right by making localScale.x positive; the left branch makes it
                    // negative.
                    if (myTransform.localScale.x < 0f)
                        myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);


                    // Pressing right while running left on the ground starts a slide. The speed is
                    // set to -0.5, so the player keeps drifting left, and the block below is
                    // skipped this frame.
                    if (_controller.isGrounded && isLeft && state == CharacterState.RUNNING)
                    {
                        slideFinish = false;
                        normalizedHorizontalSpeed = -0.5f;

                        animator.Play("slide_left");

                    }

                    // Run state and isLeft change only on the ground and outside a slide, so a
                    // reversal in the air turns the player with no slide.
                    if (_controller.isGrounded && slideFinish)
                    {
                        state = CharacterState.RUNNING;
                        isLeft = false;

                        if (isFireAnimationFinish)
                        {
                            animator.Play("run_right");
                        }
                    }
                }
                else if (keyLeftDown || Input.GetKey(KeyCode.LeftArrow))
                {
                    isFaceRight = false;

                    if (_velocity.x == 0)
                    {
                        accelerationUp = 1;
                        normalizedHorizontalSpeed = -0.1f;
                    }


                    if (normalizedHorizontalSpeed > -1)
                    {
                        accelerationUp += accelerationRatio * Time.deltaTime;
                        normalizedHorizontalSpeed -= accelerationUp * Time.deltaTime;
                    }
                    else
                    {
                        normalizedHorizontalSpeed = -1;
                    }

                    if (myTransform.localScale.x > 0f)
                        myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);

                    if (_controller.isGrounded && !isLeft && state == CharacterState.RUNNING)
                    {
                        slideFinish = false;
                        normalizedHorizontalSpeed = 0.5f;
                        animator.Play("slide_right");
                    }

                    if (_controller.isGrounded && slideFinish)
                    {
                        isLeft = true;
                        state = CharacterState.RUNNING;

                        if (isFireAnimationFinish)
                        {
                            animator.Play("run_right");
                        }
                    }
                }
                else if (normalizedHorizontalSpeed != 0)
                {
                    if (isLeft)
                    {
                        normalizedHorizontalSpeed += accelerationDown * Time.deltaTime;
                        if (normalizedHorizontalSpeed >= 0)
                        {
                            normalizedHorizontalSpeed = 0;
                        }
                    }
                    else
                    {
                        normalizedHorizontalSpeed -= accelerationDown * Time.deltaTime;
                        if (normalizedHorizontalSpeed <= 0)
                        {
                            normalizedHorizontalSpeed = 0;
                        }
                    }
                }
                else if (_controller.isGrounded)
                {
                    state = CharacterState.IDLE;
                    if (isFireAnimationFinish)
                    {
                        if (isFaceRight)
                        {
                            animator.Play("idle_right");
                            isFaceRight = true;
                        }
                        else
                        {
                            animator.Play("idle_right");
                            isFaceRight = false;
                        }
                    }
                }
            }
            else
            {
                // During a slide the speed is pushed toward the new direction at 7 per second;
                // from -0.5 it reaches 0 in about 0.071 s. The slide ends only when the actual
                // velocity crosses zero, which lags behind because of the Lerp. Then isLeft flips
                // to the new direction.
                if (isLeft)
                {
                    animator.Play("slide_left");

                    normalizedHorizontalSpeed += accelerationSlide * Time.deltaTime;
                    if (_velocity.x >= 0)
                    {
                        isLeft = !isLeft;
                        slideFinish = true;
                    }
                }
                else
                {
                    animator.Play("slide_right");

                    normalizedHorizontalSpeed -= accelerationSlide * Time.deltaTime;
                    if (_velocity.x <= 0)
                    {
                        isLeft = !isLeft;
                        slideFinish = true;
                    }
                }
            }


            // Jumps only start from the ground. Space is read with GetKey, so holding it jumps
            // again on each landing.
            if (_controller.isGrounded)
            {
                if (keyJumpDown || Input.GetKey(KeyCode.Space))
                {
                    state = CharacterState.JUMPING;
                    _velocity.y = Mathf.Sqrt(2f * jumpHeight * -gravity);
                    animator.Play("jump_right");

                    if (bodyState == BodyState.LARGE)
                    {
                        SoundManager.Instance.playSfx("jump_big");
                    }
                    else
                    {
                        SoundManager.Instance.playSfx("jump_small");
                    }
                }
            }
        }

        // Any airborne frame forces the jump clip and JUMPING state, including during a spring
        // launch or after walking off a ledge.
        if (!_controller.isGrounded)
        {
            animator.Play("jump_right");
            state = CharacterState.JUMPING;
        }

        // apply horizontal speed smoothing it
        var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?

        // Lerp with t = deltaTime * factor. On the ground at 60 fps, t ≈ 0.333, so from 0 toward a
        // target of 4 the first frame gives about 1.33.
        if (forceMoving)
        {
            _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed + force.x,
                Time.deltaTime * smoothedMovementFactor);
        }
        else
        {
            _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed,
                Time.deltaTime * smoothedMovementFactor);
        }


        // apply gravity before moving
        _velocity.y += gravity * Time.deltaTime;

        if (_controller.isGrounded)
        {
            // Holding down on the ground while not rising drops through one-way platforms for this
            // frame, with a small downward speed to leave the platform.
            if (Input.GetKey(KeyCode.DownArrow) || keyDownDown)
            {
                if (_velocity.y <= 0f)
                {
                    _controller.ignoreOneWayPlatformsThisFrame = true;
                    _velocity.y = -1f;
                }
            }
        }


        // move takes a displacement for this frame, hence the multiplication by deltaTime.
        _controller.move(_velocity * Time.deltaTime);
        // grab our current velocity to use as a base for all calculations
        _velocity = _controller.velocity;
    }

    /// <summary>
    /// Keeps canShitdown false while overlapping a trigger tagged OneWayPlatform and true after
    /// leaving it.
    /// </summary>
    private void onTriggerEnterEvent(Collider2D col)
    {
        if (col.gameObject.CompareTag("OneWayPlatform"))
            canShitdown = false;
    }

    private void onTriggerExitEvent(Collider2D col)
    {
        if (col.gameObject.CompareTag("OneWayPlatform"))
            canShitdown = true;
    }

    private bool canShitdown = true;
    private bool slideFinish = true;

    /// <summary>
    /// Needs the flower bonus and the end of the 0.26 s cooldown. It spawns a pooled fireball at
    /// the jump or ground muzzle and shoots it left when not facing right. The fire clip plays only
    /// when not running, so the run clip keeps playing.
    /// </summary>
    public void Fire()
    {
        if (isFlowerBonus && isFireDelayFinish)
        {
            Vector3 pos = new Vector3(0, 0, 0);

            if (state == CharacterState.JUMPING)
            {
                pos = fireBallPosJumpRight.position;
            }
            else
            {
                pos = fireBallPosRight.position;
            }

            FireBall fireBall = PoolUtil.Spawn<FireBall>("FireBall", pos);
            fireBall.Shoot(!isFaceRight);

            isFireAnimationFinish = false;
            isFireDelayFinish = false;

            if (state != CharacterState.RUNNING)
            {
                animator.Play("player_fire_right");
            }

            Invoke("OnFireFinish", 0.26f);
            Invoke("OnFireDelayFinish", 0.26f);
        }
    }

    private void OnFireDelayFinish()
    {
        isFireDelayFinish = true;
    }

    public bool IsStarBonus
    {
        get
        {
            return isStarBonus;
        }
    }

    public bool IsFlowerBonus
    {
        get
        {
            return isFlowerBonus;
        }
    }

    private void OnFireFinish()
    {
        isFireAnimationFinish = true;
    }

    public Vector3 CurrentPosition()
    {
        return myTransform.position;
    }

    /// <summary>
    /// Star music starts at once. After starTime the main music returns, and 2 s later the flag and
    /// blink end, so the bonus lasts starTime + 2 seconds; for example, 8 gives 10 s.
    /// </summary>
    public void OnGetStarBonus(float starTime)
    {
        isStarBonus = true;
        scaler.Blink();

        DOTween.Sequence()
            .AppendInterval(starTime).AppendCallback(delegate
            {
                SoundManager.Instance.playMusic("music_main", 1f);
            }).AppendInterval(2f).AppendCallback(() =>
            {
                isStarBonus = false;
                scaler.StopBlink();
            });

        SoundManager.Instance.playMusic("17_hurry_starman", 1f);
    }

    /// <summary>
    /// command comes from FindObjectOfType and may be missing, hence the null check before the HUD
    /// calls.
    /// </summary>
    public void OnGetFlowerBonus()
    {
        isFlowerBonus = true;

        if (command != null)
        {
            command.BlinkHand();
            command.ShowFireButton();
        }

        Blinking();
    }

    /// <summary>
    /// Hits are ignored while growing. Otherwise any bonus is lost first and the size is kept; with
    /// no bonus a small player dies and a large one shrinks.
    /// </summary>
    public void OnDangerousCollide()
    {
        if (isGrowing)
        {
            return;
        }

        if (IsBonusing())
        {
            if (isFlowerBonus)
            {
                command.HideFireButton();
            }

            SoundManager.Instance.playSfx("loss_bonus");
            ResetAllBonus();
            Blinking();
        }
        else
        {
            if (bodyState == BodyState.SMALL)
            {
                Death();
            }
            else
            {
                SoundManager.Instance.playSfx("loss_bonus");
                Blinking();
                GrowDown();
            }
        }
    }

    /// <summary>
    /// A second call during the 2 s window or after death does nothing.
    /// </summary>
    private void Blinking()
    {
        if (isBlinking || isDeath)
        {
            return;
        }

        isBlinking = true;
        scaler.Blink();

        DOTween.Sequence()
            .AppendInterval(2f).AppendCallback(() =>
            {
                isBlinking = false;
                scaler.StopBlink();
            });
    }

    /// <summary>
    /// Does nothing when already large. Scaler.GrowUp disables this component until its final step
    /// at 0.5 s, while bodyState only becomes LARGE at the 1 s callback.
    /// </summary>
    public void OnGetMushroomBonus()
    {
        if (bodyState == BodyState.LARGE)
        {
            return;
        }

        isGrowing = true;

        Blinking();
        animator.Pause();
        scaler.GrowUp(isLeft, 0.5f, 1f);
        SoundManager.Instance.playSfx("item_rise");

        DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
        {
            isGrowing = false;
            bodyState = BodyState.LARGE;
            animator.Resume();
        });
    }

    /// <summary>
    /// Runs once. The player is launched upward by the rigidbody with gravityScale 3, and the
    /// collider is disabled so no further triggers arrive. The life count drops by one, clamped at
    /// 0. Body and bonus fields are reset before SavePlayerState is called. Zero lives ends the
    /// game; otherwise the level restarts.
    /// </summary>
    public void Death()
    {
        if (!isDeath)
        {
            isDeath = true;
            animator.Play("death_right");
            bodyState = BodyState.SMALL;
            isFlowerBonus = false;
            isStarBonus = false;
            // rigidbody
            GetComponent<Rigidbody2D>().gravityScale = 3;
            GetComponent<Rigidbody2D>().velocity = new Vector3(0, 10, 0);
            int life = PrefManager.CurrentLife() - 1;

            if (life < 0)
            {
                life = 0;
            }

            scaler.StopBlink();
            GetComponent<Collider2D>().enabled = false;
            PrefManager.SaveCurrentLife(life);
            PrefManager.SavePlayerState(this);

            if (life == 0)
            {
                GameManager.Instance.GameOver();
            }
            else
            {
                GameManager.Instance.GameRestart();
            }

            SoundManager.Instance.playSfx("08-you-re-dead");
            GoogleAnalyticManager.Instance.ReportEvent("Level" + PrefManager.GetCurrentLevel(), "Death");
        }
    }

    /// <summary>
    /// isGrowing blocks further hits until the 1 s callback sets SMALL. Unlike GrowUp,
    /// Scaler.GrowDown leaves this component enabled.
    /// </summary>
    public void GrowDown()
    {
        isGrowing = true;

        animator.Pause();

        scaler.GrowDown(isLeft, 1f);

        SoundManager.Instance.playSfx("item_rise");

        DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
        {
            isGrowing = false;
            bodyState = BodyState.SMALL;
            animator.Resume();
        });
    }

    public bool IsBonusing()
    {
        return isStarBonus || isFlowerBonus;
    }

    /// <summary>
    /// Clears one bonus per call, checking the flower first. Clearing the star also restores the
    /// main music.
    /// </summary>
    private void ResetAllBonus()
    {
        if (isFlowerBonus)
        {
            isFlowerBonus = false;
            return;
        }

        if (isStarBonus)
        {
            isStarBonus = false;
            SoundManager.Instance.playMusic("music_main");            
            return;
        }
    }

    public CharacterState State
    {
        get
        {
            return state;
        }
    }

    /// <summary>
    /// Only changes the clip; state and speed are left as they are.
    /// </summary>
    public void SetIdle()
    {
        if (isFaceRight)
        {
            animator.Play("idle_right");
        }
        else
        {
            animator.Play("idle_left");
        }
    }

    public Scaler Scaler
    {
        get
        {
            return scaler;
        }
    }

    public bool IsJumping
    {
        get
        {
            return state == CharacterState.JUMPING;
        }
    }

    public bool IsWin
    {
        get
        {
            return isWin;
        }
        // Setting the value also plays the idle clip and zeroes the walking speed. While it is
        // true, Update returns early, so input is no longer read.
        set
        {
            isWin = value;

            if (isFaceRight)
            {
                animator.Play("idle_right");
            }
            else
            {
                animator.Play("idle_left");
            }

            normalizedHorizontalSpeed = 0;
        }
    }

    public CharacterController2D Controller
    {
        get
        {
            return _controller;
        }
    }

    /// <summary>
    /// Called by Scaler after each resize step.
    /// </summary>
    public void SetSpriteScale(Vector3 newScale)
    {
        currentScale = newScale;
    }

    public void SetCurrentEntryPipe(EntryPipe pipe)
    {
        currentEntry = pipe;
    }

    /// <summary>
    /// A saved large body is restored with a 0.1 s GrowUp. A saved flower bonus shows the fire
    /// button again.
    /// </summary>
    public void LoadPlayerState()
    {
        if (PrefManager.IsLargeBody())
        {
            bodyState = BodyState.LARGE;
            scaler.GrowUp(isLeft, 0.1f, 1f);
        }

        isFlowerBonus = PrefManager.IsFlowerBonus();

        if (isFlowerBonus)
        {
            command.ShowFireButton();
        }
    }

    private Collider2D myCollider2D;
}
