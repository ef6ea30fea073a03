/*
 * Combat state for a Foe handed over by EnemyChase. Entering stops movement and raises OnCombat,
 * and each fixed update fires the Attack trigger while IsAttacking is false; animator behaviours
 * also set IsAttacking. A missing Foe sends the enemy back to Chase.
 */
using UnityEngine;

public class EnemyCombat : IEnemyState
{
    public bool IsAttacking;
    public GameObject Foe;
    
    [Header("Prefabs")] public GameObject HitEffect;

    [Header("Unit Combat Config")] protected bool CeaseAttacking;
    
    protected bool LeaveState;

    public float DistanceToCombat = 1.5f;
    
    protected override void MyStart()
    {
        MyState = EnemyStates.Combat;
    }

    protected override void MyCheckState()
    {
        
    }

    protected override void MyEnter()
    {
        Enemy.DisableMove();
        CeaseAttacking = false;
        MyAnimator.SetBool("OnCombat", true);
    }

    protected override void MyUpdate()
    {
        // Clearing the direction every update keeps the enemy standing in place while it fights.
        Enemy.OrientationComposite = Vector3.zero;
        if (Foe != null)
        {
            if (Vector3.Distance(Foe.transform.position, transform.position) > DistanceToCombat)
            {
                // CeaseAttacking is reset to false on every entry, so it only reflects distance
                // checks made during the current combat.
                CeaseAttacking = true;
            }
        }
        else
        {
            Enemy.SetState(EnemyStates.Chase);
        }
    }

    protected override void MyFixedUpdate()
    {
        Pose();
    }

    private void Pose()
    {
        // IsAttacking gates the trigger so Attack fires once; within this class it is set back to
        // false only in MyLeave.
        if (!IsAttacking)
        {
            IsAttacking = true;
            MyAnimator.SetTrigger("Attack");
            if (Foe != null)
            {
                Enemy.Face(Foe.transform.position);
            }
        }
    }

    protected override void MyLeave()
    {
        IsAttacking = false;
        Enemy.EnableMove();
        MyAnimator.SetBool("OnCombat", false);
    }
}
