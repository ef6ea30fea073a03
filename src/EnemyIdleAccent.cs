/*
 * Idle accent: after TimeToTrigger seconds in Idle, the enemy switches to IdleAccent and the
 * IdleStates animator integer is set to the Accent value for TimeActing seconds. Afterwards the
 * enemy returns to Idle and IdleStates is reset to 0.
 */
using UnityEngine;

public class EnemyIdleAccent : IEnemyState
{
    public float TimeCounter;

    public EnemyIdleAccentStates Accent = EnemyIdleAccentStates.Smoking;

    public float TimeToTrigger = 10f, TimeActing = 10f;
    
    protected override void MyStart()
    {
        MyState = EnemyStates.IdleAccent;
        TimeCounter = TimeToTrigger;
    }

    protected override void MyCheckState()
    {
        switch (Enemy.State)
        {
            case EnemyStates.Idle:
                // This countdown runs only in Idle and is not reset when the enemy leaves Idle for
                // another state, so idle time adds up across visits until it reaches zero.
                TimeCounter -= Time.deltaTime;
                if (TimeCounter <= 0f)
                {
                    Enemy.SetState(EnemyStates.IdleAccent);
                }
                break;
            default: break;
        }
    }

    protected override void MyEnter()
    {
        // TimeCounter is reused: here it times the accent, and after that it holds the idle wait.
        TimeCounter = TimeActing;
        MyAnimator.SetInteger("IdleStates", (int)Accent);
    }

    protected override void MyUpdate()
    {
        TimeCounter -= Time.deltaTime;
        if (TimeCounter <= 0f)
        {
            TimeCounter = TimeToTrigger;
            Enemy.SetState(EnemyStates.Idle);
        }      
    }

    protected override void MyFixedUpdate()
    {
        
    }

    protected override void MyLeave()
    {
        MyAnimator.SetInteger("IdleStates", 0);
    }

    public void IdleSmoking()
    {
        
    }

    public void IdleLove()
    {
        
    }

    public void IdleNosePick()
    {
        
    }

    public void IdleNobel()
    {
        
    }
}
