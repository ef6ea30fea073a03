/*
 * Handles the player's melee attacks and the hits the player takes while fighting. A Fire1 press
 * picks an attack kind from the current state and requests Combat. EnableHitCollider and
 * DisableHitCollider open and close the attack hitbox, and enemy contacts inside that window deal
 * damage, advance the combo index and feed the combo counter. A timer restarted by each swing
 * sends the combo back to its first move when it runs out, and HeavyHit counts hits taken before a
 * knockdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCombat : IPlayerState {

    public int ComboHitsToKnockdown = 2;
    public float ColliderActiveTime = .1f;

    [Header("Attacking Damages")]
    public float ComboDamage = 5;
    public float AirKickDamage = 10;
    public float BodySlamDamage = 10;

    [Header("Combo Attack")]
    public float ComboTimer = 1f;
    public int MaxMoves = 5;

    [Header("Run Attack")]
    public float BodySlamVelocity = 10;

    public AttackStates MyAttack;
    public bool CanAttack;
    public GameObject Foe;
    public int ComboHitCounter;

    public ComboCounter ComboCounter;

    public bool WasKnockedDown;

    private GameObject AttackCollider;
    private Rigidbody2D MyBody;

    private PlayerKnockdown MyKnockdown;

    private bool IsAttacking;
    private float ActiveTimeCounter;

    private int CurrentAttackIndex;
    private float ComboTimerCount;
    private int HeavyHitCounter;

    [Header("Prefabs")]
    public GameObject HitEffect;

    /// <summary>
    /// Ground and Combo share ComboDamage; any other attack kind deals 0.
    /// </summary>
    public float Damage {
        get {
            switch (MyAttack) {
                case AttackStates.Air:
                    return AirKickDamage;
                case AttackStates.Ground:
                case AttackStates.Combo:
                    return ComboDamage;
                case AttackStates.Speed:
                    return BodySlamDamage;
            }
            return 0;
        }
    }

    protected override void MyStart() {
        MyState = PlayerStates.Combat;
        // Child 1 holds the attack hitbox, which stays disabled until a swing opens it.
        AttackCollider = transform.GetChild(1).gameObject;
        AttackCollider.GetComponent<BoxCollider2D>().enabled = false;
        MyBody = GetComponent<Rigidbody2D>();
        MyKnockdown = GetComponent<PlayerKnockdown>();
        ComboCounter = GameObject.Find("HPBar").GetComponentInChildren<ComboCounter>();
        CanAttack = true;
        CurrentAttackIndex = 0;
    }

    protected override void MyCheckState() {
        // This only runs while Combat is inactive, and states not listed keep the previous
        // MyAttack. SetState ignores the request while moves are locked.
        if (Input.GetButtonDown("Fire1") && CanAttack) {
            switch (Player.State) {

                case PlayerStates.Idle:
                    MyAttack = AttackStates.Ground;
                    break;
                case PlayerStates.Walking:
                    MyAttack = AttackStates.Ground;
                    break;
                case PlayerStates.Running:
                    MyAttack = AttackStates.Speed;
                    break;
                case PlayerStates.Jumping:
                    MyAttack = AttackStates.Air;
                    break;
            }

            Player.SetState(PlayerStates.Combat);
        }

        // CheckComboCadence is called here and in MyUpdate, so the combo timer keeps running
        // whether or not Combat is active.
        CheckComboCadence();

    }

    protected override void MyEnter() {
        IsAttacking = false;

        switch (MyAttack) {
            case AttackStates.Speed:
                // The body slam launches sideways in the facing direction; with the default 10,
                // direction -1 gives velocity (-10, 0).
                MyBody.velocity = new Vector2(Player.HorizontalDirection * BodySlamVelocity, 0);
                break;
        }

        MyAnimator.SetTrigger("Attacked");
        // The index picks which move of the combo the animator plays. CheckComboCadence resets it
        // and ChainNextMove advances it.
        MyAnimator.SetInteger("GroundAttackIndex", CurrentAttackIndex);
    }

    public void EnableHitCollider() {
        AttackCollider.GetComponent<BoxCollider2D>().enabled = true;

        // Pushes the hitbox 1.13 units ahead locally; DisableHitCollider moves it back to 0.
        AttackCollider.transform.localPosition = new Vector3(1.13f, AttackCollider.transform.localPosition.y);

        Player.LockMoves();

        ActiveTimeCounter = ColliderActiveTime;

        // Each swing restarts both the hitbox window and the combo window.
        ComboTimerCount = ComboTimer;

        IsAttacking = true;

        Player.IsAttacking = true;
    }

    protected override void MyUpdate() {

        if (IsAttacking) {

            ActiveTimeCounter -= Time.deltaTime;

            if (ActiveTimeCounter <= 0) {

                // UnlockMoves must come first, because SetState ignores requests while CanMove is
                // false.
                Player.UnlockMoves();
                Player.SetState(PlayerStates.Idle);

            }
        }

        CheckComboCadence();
    }

    public void CheckComboCadence() {
        ComboTimerCount -= Time.deltaTime;

        // Once ComboTimer seconds pass without a swing, the next attack starts again at move 0.
        if (ComboTimerCount <= 0) {

            CurrentAttackIndex = 0;
        }
    }

    protected override void MyFixedUpdate() {
    }

    protected override void MyLeave() {
        // Leaving Combat early closes the hitbox and releases the move lock, for example when
        // PlayerControl cancels the attack on a hit.
        if (IsAttacking) {
            DisableHitCollider();
        }

        if (ActiveTimeCounter > 0) {
            Player.UnlockMoves();
        }
    }

    public void ChainNextMove() {

        CurrentAttackIndex++;

        // The index wraps after the last move: with MaxMoves 5 it runs 0 to 4, then 4 goes to 5
        // and back to 0.
        if (CurrentAttackIndex > MaxMoves - 1) {

            CurrentAttackIndex = 0;
        }
    }

    public void DisableHitCollider() {

        IsAttacking = false;

        Player.IsAttacking = false;

        Player.UnlockMoves();

        AttackCollider.GetComponent<BoxCollider2D>().enabled = false;

        AttackCollider.transform.localPosition = new Vector3(0, AttackCollider.transform.localPosition.y);
    }

    public void ReceiveHit(float damage) {
        Player.Damage(damage);
    }

    public void HeavyHit(float damage) {
        Player.Damage(damage);

        // Counts heavy hits since the last knockdown. Health is checked after the damage, so a
        // lethal hit plays Death instead.
        HeavyHitCounter += 1;

        if (GetComponent<PlayerHealth>().Points <= 0) {
            MyAnimator.SetTrigger("Death");
            return;
        }

        if (HeavyHitCounter >= ComboHitsToKnockdown) {
            HeavyHitCounter = 0;

            if (MyKnockdown != null) {
                // The player is knocked away from the last recorded Foe, or from its own position
                // when none is set.
                MyKnockdown.Knockdown(Foe != null ? Foe.transform.position : transform.position);
            }
        }
    }

    private void LateUpdate() {

        // Attacks are enabled again every frame the animator's Item flag is false.
        if (MyAnimator.GetBool("Item") == false) {
            CanAttack = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.tag.Contains("EnemyAttack")) {

            if (Player.IsHittable) {

                // Contacts more than 0.5 units apart in y are ignored here and in each check
                // below.
                if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f) {

                    Foe = collision.transform.parent.gameObject;
                }
            }
        }

        if (IsAttacking) {

            if (collision.tag.Equals("Enemy")) {

                if (Mathf.Abs(collision.transform.position.y - transform.position.y) <= 0.5f) {

                    var hurtbox = collision.GetComponent<IHealth>();

                    if (hurtbox != null) {
                        // Damage is applied before isHittable is checked, but only a hittable
                        // target advances the combo, counts a hit and spawns the effect.
                        hurtbox.ReceiveDamage(Damage);

                        if (hurtbox.isHittable) {

                            ChainNextMove();

                            MyAnimator.SetTrigger("HitSomething");

                            ComboHitCounter += 1;

                            if (ComboCounter != null) {

                                ComboCounter.ComboHit(ComboHitCounter);
                            }

                            Instantiate(HitEffect, collision.bounds.center, Quaternion.identity);
                        }
                    }

                    var enemy = collision.gameObject.GetComponent<EnemyControl>();

                    if (enemy != null) {

                        if (enemy.IsHittable) {

                            enemy.Damage(Damage, transform.position);

                            MyAnimator.SetTrigger("HitSomething");

                            ComboHitCounter += 1;

                            if (ComboCounter != null) {

                                ComboCounter.ComboHit(ComboHitCounter);
                            }

                            // This is checked before ChainNextMove, so the last move of the combo
                            // knocks the enemy down: with MaxMoves 5, index 4 knocks down and then
                            // wraps to 0.
                            if (CurrentAttackIndex >= MaxMoves - 1) {

                                var knockdown = collision.gameObject.GetComponent<EnemyKnockdown>();

                                if (knockdown != null) {
                                    knockdown.Knockdown(transform.position);
                                }
                            }

                            ChainNextMove();

                            Instantiate(HitEffect, collision.bounds.center, Quaternion.identity);
                        }
                    }
                }
            }

            // We can hit box too
            else if (collision.tag.Equals("Scenario") || collision.tag.Equals("Box")) {

                if (Mathf.Abs(collision.transform.position.y - transform.position.y) <= 0.5f) {

                    // Scenery and boxes take no damage but still chain the combo and show the hit
                    // effect.
                    AudioController.Play("generic hit");

                    ChainNextMove();

                    Instantiate(HitEffect, collision.bounds.center, Quaternion.identity);

                }
            }
        }
    }
}
