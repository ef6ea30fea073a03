/*
 * Base character driven by Panda behaviour-tree tasks: the attributed bools act as conditions, and
 * the attributed methods play animations, time attacks, read and toggle Health, and steer a
 * MovementController toward a point taken from a named scene object. Awake caches the Animator,
 * MovementController, SpriteRenderer and Health. Start subscribes ReceivedDamage to Health.onHit,
 * so each hit plays a sound and, when damage can land, restarts the colour flash that Update
 * advances every frame.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    protected string attackType = string.Empty;

    public float SecondsToAttack = 5f;
    public bool  isPlayingAnimWait;
    public bool  startAsCinematic;
    public bool canFlash = true;

    //Task control bools
    [Panda.Task]
    protected bool isCinematic;
    [Panda.Task]
    protected bool isAttacking;

    /// <summary>
    /// Starts at zero, so until RecordLastTimeAttack runs, IsTimeToAttack measures from game start.
    /// </summary>
    float lastTimeAttack;

    //Control flash
    Color[] flashColors        = new Color[] { Color.white, Color.red };
    float flashSpeed           = 2f;
    float maxFlashTime         = .35f;
    float maxFlashGlobalTime   = 2f;

    [HeaderAttribute("Sound Effects")]
    public string hittedNotDamage;
    public string hittedDamage;

    //External components
    protected Animator animator;
    protected MovementController movementController;
    protected Health health;

    [HeaderAttribute("Components")]
    public SpriteRenderer sprite;
    public Transform attackPosition;
    public Collider2D groundCollider;

    int   flashColorIndex = 0;
    float flashTime       = 0f;
    float flashGlobalTime = 0f;  

    //Control movement
    protected Vector3 destination;
    protected float   targetPosShift;
    protected float   _relDirectionInt;     

    [Panda.Task]
    protected bool    isMoving;
    [Panda.Task]
    protected bool    isTurning;

    [Panda.Task]
    public bool PlayAnim(string name, bool normalizedTime = false)
    {
        if (!animator.IsPlaying(name))
        {
            if (normalizedTime)
                animator.Play(name, 0, 0f);
            else
                animator.Play(name);
        }
        return true;
    }

    [Panda.Task]
    protected void PlayAnimWait(string name)
    {
        // The flag marks that the clip was already started, so later ticks of the same running
        // task only poll it instead of restarting it.
        if (!isPlayingAnimWait)
        {
            isPlayingAnimWait = true;
            animator.Play(name, 0, 0f); //Forcing normalized time = 0.0f to guarantee the animation reset
        }

        if (animator.IsPlaying(name))
        {
            // A normalized time of 1 means one full pass of the clip. The flag is cleared before
            // succeeding so the next PlayAnimWait starts the clip again from zero.
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                isPlayingAnimWait = false;
                Panda.Task.current.Succeed();
            }
        }
    }

    [Panda.Task]
    protected bool IsCurrentAnimatorState(string state)
    {
        return animator.IsPlaying(state);
    }

    public void SetCinematic(bool value)
    {
        isCinematic = value;
    }

    [Panda.Task]
    public virtual void StartAttack(string name)
    {
        // The requested attack name is kept, and isAttacking stays true until
        // SetIsAttacking(false) or AttackEnded clears it.
        attackType  = name;
        isAttacking = true;

        Panda.Task.current.Succeed();
    }

    [Panda.Task]
    protected void SetIsAttacking(bool value)
    {
        isAttacking = value;
        Panda.Task.current.Succeed();
    }

    void AttackEnded()
    {
        isAttacking = false;
    }

    [Panda.Task]
    protected void RecordLastTimeAttack()
    {
        lastTimeAttack = Time.time;
        Panda.Task.current.Succeed();
    }

    [Panda.Task]
    protected bool IsTimeToAttack()
    {
        // Example: with an attack recorded at 12.0 s and SecondsToAttack at 5, this returns false
        // until Time.time reaches 17.0.
        float elapsedTime = Time.time - lastTimeAttack;
        return elapsedTime >= SecondsToAttack;
    }

    public void PlaySFX(string audioID)
    {
        AudioController.Play(audioID);
    }

    protected void Awake()
    {
        animator           = GetComponent<Animator>();
        movementController = GetComponent<MovementController>();
        sprite             = GetComponentInChildren<SpriteRenderer>();
        health             = GetComponent<Health>();
    }

    void Start()
    {
        health.onHit.AddListener(ReceivedDamage);        
        // The inspector choice is copied into the task condition once, at start.
        isCinematic = startAsCinematic;
    }

    void Update()
    {
        UpdateFlash();
    }

    [Panda.Task]
    public bool isHittable()
    {
        return health.isHittable;
    }

    [Panda.Task]
    protected void SetIsHittable(bool value)
    {
        health.isHittable = value;
        Panda.Task.current.Succeed();
    }

    [Panda.Task]
    protected bool IsAlive()
    {
        return health.IsAlive();
    }

    [Panda.Task]
    protected bool IsLifeBelow(int value)
    {
        // The comparison is strict: with 30 points, IsLifeBelow(30) fails and IsLifeBelow(31)
        // succeeds.
        return health.points < value;
    }

    public void ReceivedDamage()
    {
        if (health.isHittable)
        {            
            // The flash restarts only when damage can land; a hit while not hittable just plays
            // the other sound.
            canFlash = true;
            AudioController.Play(hittedDamage);
        }
        else
        {
            AudioController.Play(hittedNotDamage);
        }
    }

    protected void UpdateFlash()
    {
        // While flashing, the colour index toggles every maxFlashTime (0.35 s) until
        // maxFlashGlobalTime (2 s) has passed, then settles on index 0. That gives toggles at
        // 0.35, 0.70, 1.05, 1.40 and 1.75 s. Because canFlash starts true, a newly spawned
        // character also flashes for its first two seconds.
        if (canFlash)
        {
            flashTime += Time.deltaTime;
            if (flashTime >= maxFlashTime)
            {
                flashColorIndex = 1 - flashColorIndex;
                flashTime = 0f;
            }

            flashGlobalTime += Time.deltaTime;
            if (flashGlobalTime >= maxFlashGlobalTime)
            {
                flashColorIndex = 0;
                flashGlobalTime = 0f;
                flashTime = 0f;
                canFlash = false;
            }
        }

        // This runs even when not flashing, easing the sprite toward the current colour. The
        // factor is deltaTime × 3.5, about 0.06 per frame at 60 fps, so colours fade rather than
        // snap.
        sprite.color = Color.Lerp(sprite.color, flashColors[flashColorIndex], Time.deltaTime * (maxFlashTime * 10f));
    }

    [Panda.Task]
    protected void SetIsMoving(bool value)
    {
        isMoving = value;
        Panda.Task.current.Succeed();
    }

    [Panda.Task]
    protected void SetDestination(string name)
    {
        // The position is captured once here, so later moves of that object are not followed.
        destination = (GameObject.Find(name)).transform.position;
        Panda.Task.current.Succeed();
    }

    [Panda.Task]
    protected void MoveToDestination(float xSmooth, float ySmooth)
    {
        movementController.MoveTo(destination, xSmooth, ySmooth);
        // Succeeds on the same tick it issues MoveTo, without waiting for arrival.
        Panda.Task.current.Succeed();
    }

    [Panda.Task]
    protected void MoveUntilDestination(float xSmooth, float ySmooth)
    {
        movementController.MoveTo(destination, xSmooth, ySmooth);
        // Stays running until the character is within 0.1 units in full 3D distance, a tighter
        // test than HasReachedDestination.
        if (Vector3.Distance(transform.position, destination) <= .1f)
            Panda.Task.current.Succeed();
    }

    [Panda.Task]
    protected void StopMove()
    {
        if (isMoving)
            isMoving = false;

        Panda.Task.current.Succeed();
    }

    [Panda.Task]
    protected bool IsFacingDestination()
    {
        return movementController.IsFacing(destination);
    }

    [Panda.Task]
    protected bool HasReachedDestination()
    {
        float xDistance = Mathf.Abs(transform.position.x - destination.x);
        float yDistance = Mathf.Abs(transform.position.y - destination.y);

        // Arrival box: within 2 units horizontally and 1 vertically, so being 1.5 away in x and
        // 0.8 in y counts as reached.
        return (xDistance <= 2f && yDistance <= 1f);
    }

    [Panda.Task]
    protected void Flip()
    {
        movementController.Flip();
        Panda.Task.current.Succeed();
    }
}
