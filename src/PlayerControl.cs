/*
 * Central movement and status hub shared by the player's state components. Raw input is read each
 * unpaused frame into MoveComposite. Each physics step moves the transform, flips the facing and
 * clears TranslateComposite. State changes go through SetState, which does nothing while CanMove
 * is false, so callers unlock moves first. Trigger contacts handle enemy hits, item pickups and
 * player-to-player contacts.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

    private Animator MyAnimator;
    private PlayerHealth MyHealth;

    public PlayerStates State;
    public float CurrentSpeed;
    public Vector3 MoveComposite;
    public Vector3 TranslateComposite;

    public int HorizontalDirection;
    public bool OnGround;
    public bool IsAttacking;
    public bool CanMove;
    public bool IsHittable;

    private Animator PlayerEffects;

    private void Start() {
        MyAnimator = GetComponent<Animator>();
        MyHealth = GetComponent<PlayerHealth>();
        // Facing comes from the sign of the x scale, which Face keeps at -1 or 1.
        HorizontalDirection = (int)transform.localScale.x;
        OnGround = true;
        CurrentSpeed = 1f;
        CanMove = true;
        IsHittable = true;

        PlayerEffects = transform.GetChild(3).GetComponent<Animator>();
    }

    private void Update() {
        if (Time.timeScale > 0) {
            CheckMoves();
        }
    }

    private void CheckMoves() {
        MoveComposite.x = Input.GetAxisRaw("Horizontal");
        MoveComposite.y = Input.GetAxisRaw("Vertical");
    }

    private void FixedUpdate() {
        Move();
        Pose();
    }

    /// <summary>
    /// MoveTowards caps each step at CurrentSpeed times the step time. For example, speed 3 with a
    /// 0.02 s step moves at most 0.06 units, so diagonal input is no faster than straight input.
    /// </summary>
    private void Move()
    {
        // Input moves the body when it is free and not attacking, or while attacking in the air or
        // at a run. Otherwise only TranslateComposite is applied, which states such as the special
        // attack push.
        if ((CanMove && State != PlayerStates.KnockingDown) && !IsAttacking || IsAttacking && !OnGround || IsAttacking && State == PlayerStates.Running)
            transform.position = Vector2.MoveTowards(transform.position, transform.position + MoveComposite + TranslateComposite, CurrentSpeed * Time.deltaTime);
        else
            transform.position = Vector2.MoveTowards(transform.position, transform.position + TranslateComposite, CurrentSpeed * Time.deltaTime); // Só ir pra frente
    }

    private void Pose() {
        if (CanMove && MoveComposite.x != 0 && (int)MoveComposite.x != HorizontalDirection) {
            Face(transform.position + MoveComposite);
            HorizontalDirection = (int)Mathf.Sign(MoveComposite.x);
        }

        // It is cleared after Move has used it, so pushes added since the previous physics step
        // are applied once.
        TranslateComposite = Vector3.zero;

        MyAnimator.SetBool("OnGround", OnGround);
    }

    public void Face(Vector3 position) {
        var scale = transform.localScale;

        // Equal x counts as facing right.
        if (position.x < transform.position.x) {
            scale.x = -1;
        }
        else {
            scale.x = 1;
        }

        transform.localScale = scale;

        HorizontalDirection = (int)scale.x;
    }

    public void ResetAnimator() {
        MyAnimator.SetBool("IsWalking", false);
        MyAnimator.SetBool("IsRunning", false);
    }

    public void SetState(PlayerStates state) {
        // Requests made while moves are locked are dropped, not queued.
        if (CanMove) {
            State = state;
        }
    }

    public void LockMoves() {
        CanMove = false;
    }

    public void UnlockMoves() {
        CanMove = true;
    }

    public void MakeInvincible() {
        IsHittable = false;
    }

    public void MakeNotInvincible() {
        IsHittable = true;
    }

    public void Damage(float points) {
        MyHealth.Damage(points);
    }

    public void Heal(float points) {
        MyHealth.Heal(points);
    }

    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.tag.Contains("Player")) {
            // Keeps player bodies from pushing each other.
            Physics2D.IgnoreCollision(collision.gameObject.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
        }
        else
        if (collision.tag.Contains("EnemyAttack")) {

            if (IsHittable && !IsAttacking) {

                // Melee hitboxes are tested by their parent's position and bullets below by their
                // own; contacts more than 0.5 units apart in y miss.
                if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f) {
                    Face(collision.transform.parent.position);
                    MyAnimator.SetTrigger("WasHit");

                    // A hit cancels an ongoing attack. UnlockMoves comes first so that SetState to
                    // Idle takes effect.
                    if (State == PlayerStates.Combat) {
                        UnlockMoves();
                        SetState(PlayerStates.Idle);
                        ResetAnimator();
                    }
                }
            }
        }

        else
        if (collision.tag.Contains("EnemyBullet")) {

            if (IsHittable && !IsAttacking) {

                if (Mathf.Abs(collision.transform.position.y - transform.position.y) <= 0.5f) {
                    Face(collision.transform.position);
                    MyAnimator.SetTrigger("WasHit");

                    if (State == PlayerStates.Combat) {
                        UnlockMoves();
                        SetState(PlayerStates.Idle);
                        ResetAnimator();
                    }
                }
            }
        }

        else if (collision.tag.Contains("Item") ) {

            PlayerEffects.SetTrigger("Healed");
            // The pickup is destroyed once its heal is applied.
            Heal(collision.GetComponent<ItemHeal>().HealingAmount);
            Destroy(collision.gameObject);
        }
    }
}
