/*
 * Chase behaviour: while the enemy is idle, idling with an accent or walking, it scans a circle of
 * SightRadius for a Player-tagged collider and switches to Chase when it finds one. In Chase it
 * steers toward a point beside the target, and once it is close enough it switches to Combat and
 * hands the target to EnemyCombat. On entry it may play a surprise animation the first time the
 * target is found. If the target is lost, AimFound is cleared and the enemy returns to Idle.
 */
using UnityEngine;

public class EnemyChase : IEnemyState
{
    public GameObject ChaseAim;
    
    private bool AimFound;
    
    public float Speed = 2f, SightRadius = 5f, DistanceToCombat = 0.5f, GetSurprisedRate = 0.3f;
    
    protected override void MyStart()
    {
        MyState = EnemyStates.Chase;
    }

    protected override void MyCheckState()
    {
        switch (Enemy.State)
        {
            case EnemyStates.Idle:
            case EnemyStates.IdleAccent:
            case EnemyStates.Walk:
                // Once a target has been found, AimFound stays true and these states switch
                // straight back to Chase without scanning again; it is cleared only when ChaseAim
                // is null in MyUpdate.
                if (!AimFound)
                {
                    LookAround();
                }
                else
                {
                    Enemy.SetState(EnemyStates.Chase);
                }
                break;
            case EnemyStates.Combat:
                break;
            default: break;
        }
    }

    void LookAround()
    {
        // OverlapCircleAll returns every collider in the radius, and the first one tagged Player
        // becomes the target.
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, SightRadius);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].tag.Equals("Player"))
            {
                ChaseAim = hits[i].gameObject;
                Enemy.SetState(EnemyStates.Chase);
                break;
            }
        }
    }

    protected override void MyEnter()
    {
        Enemy.CurrentSpeed = Speed;
        // AimFound lets the surprise roll happen only once per found target; with GetSurprisedRate
        // 0.3, Random.value gives roughly a 30% chance.
        if (!AimFound)
        {
            AimFound = true;
            if (Random.value <= GetSurprisedRate)
            {
                Enemy.Face(ChaseAim.transform.position);
                Enemy.DisableMove();
                MyAnimator.SetTrigger("Surprises");
            }
        }
    }

    protected override void MyUpdate()
    {
        if (ChaseAim != null)
        {
            bool hasChaseAim = false;
            // Combat starts only when the target is less than DistanceToCombat away on x and at
            // most 0.25 away on y; with DistanceToCombat 0.5, a player 0.4 to the left and 0.2
            // below qualifies.
            if (Mathf.Abs(ChaseAim.transform.position.x - transform.position.x) < DistanceToCombat)
            {
                if (Mathf.Abs(ChaseAim.transform.position.y - transform.position.y) <= 0.25f)
                {
                    Enemy.Face(ChaseAim.transform.position);
                    Enemy.SetState(EnemyStates.Combat);
                    // EnemyCombat is optional: without it the state still becomes Combat, but no
                    // Foe is set.
                    EnemyCombat c = GetComponent<EnemyCombat>();
                    if (c != null)
                    {
                        c.Foe = ChaseAim;
                    }
                    hasChaseAim = true;
                }
            }
            if (!hasChaseAim)
            {
                // The enemy aims half of DistanceToCombat to the side of the player that it is
                // already on, inside combat reach, which sets it up for a side-on attack.
                Vector3 newPosition = ChaseAim.transform.position +
                                      new Vector3(Mathf.Sign(transform.position.x - ChaseAim.transform.position.x) * DistanceToCombat * 0.5f, 0f);
                // OrientationComposite is the unit direction EnemyControl moves along in
                // FixedUpdate, where it is cleared again, so it has to be refreshed every update.
                Enemy.OrientationComposite = (newPosition - transform.position).normalized;
            }
        }
        else
        {
            AimFound = false;
            Enemy.SetState(EnemyStates.Idle);
        }
    }

    protected override void MyFixedUpdate()
    {
        // IsChasing is raised only while movement is enabled, and MyLeave lowers it.
        if (Enemy.CanMove)
        {
            Pose();
        }
    }

    private void Pose()
    {
        MyAnimator.SetBool("IsChasing", true);
    }

    protected override void MyLeave()
    {
        MyAnimator.SetBool("IsChasing", false);
    }
}
