/*
 * Tracks an enemy's hit points; Update notices when they first reach zero, counts the kill when
 * DangerRoom is set, and fires the death animation triggers.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    private Animator MyAnimator;
    
    public bool DangerRoom;
    public KillCount killCount;

    public float Points = 100f;
    public bool IsAlive = true;
    
    void Start()
    {
        MyAnimator = GetComponent<Animator>();
        if (DangerRoom)
        {
            // In DangerRoom mode, a GameObject named DangerRoomMode with a KillCount component
            // must exist.
            killCount = GameObject.Find("DangerRoomMode").GetComponent<KillCount>();
        }
    }
    
    void Update()
    {
        // IsAlive makes this block run only once, even if more damage lands afterwards.
        if (IsAlive && Points <= 0f)
        {
            IsAlive = false;

            if (DangerRoom)
            {
                Debug.Log("Mais um inimigo Morto");
                killCount.AtualizarKill();
            }
            
            MyAnimator.SetTrigger("WasHit");
            MyAnimator.SetTrigger("IsDead");
        }
    }

    public void Damage(float amount)
    {
        Points -= amount;
    }

    public void Kill()
    {
        Destroy(gameObject);
    }
}
