/*
 * Moves, turns and damages an enemy. The state components write OrientationComposite and
 * CurrentSpeed, and FixedUpdate moves along OrientationComposite plus TranslateComposite at
 * CurrentSpeed, flips the sprite to match the direction's sign, and then clears both vectors, so
 * they must be set again every frame. Damage goes to EnemyHealth, and hits that are heavy enough
 * trigger EnemyKnockdown.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    private Animator MyAnimator;
    private EnemyHealth MyHealth;

    public EnemyStates State;

    public Vector3 OrientationComposite, TranslateComposite;
    public bool CanMove, IsHittable;
    public float CurrentSpeed = 2f, MinDamageToKnockdown = 50f;

    public float Health
    {
        get { return MyHealth.Points; }
    }
    
    public Vector3 Orientation
    {
        // Facing is read from the sign of localScale.x, which Face and CheckOrientation make
        // negative for facing left.
        get { return new Vector3(transform.localScale.x, 0f, 0f); }
    }
    
    void Start()
    {
        MyAnimator = GetComponent<Animator>();
        MyHealth = GetComponent<EnemyHealth>();
        CanMove = true;
        IsHittable = true;
    }
    
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        Move();
        Pose();
        TranslateComposite = Vector3.zero;
    }

    public void Move()
    {
        // With movement disabled, the state's direction is dropped, but TranslateComposite still
        // applies.
        if (!CanMove)
        {
            OrientationComposite = Vector3.zero;
        }
        // The target lies one direction-length away, so the step taken is at most CurrentSpeed *
        // deltaTime; at speed 2 with a 0.02 s step, the enemy moves 0.04.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + OrientationComposite + TranslateComposite, CurrentSpeed * Time.deltaTime);
    }

    public void Pose()
    {
        CheckOrientation();
        OrientationComposite = Vector3.zero;
    }

    public void Face(Vector3 position)
    {
        Vector3 scale = transform.localScale;
        if (position.x < transform.position.x)
        {
            scale.x = -1f * Mathf.Abs(scale.x);
        }
        else
        {
            scale.x = Mathf.Abs(scale.x);
        }
        transform.localScale = scale;
    }

    public void CheckOrientation()
    {
        Vector3 scale = transform.localScale;
        // Flips scale.x only when its sign disagrees with the direction's x: scale 1 with
        // direction x -0.7 gives a negative product, so scale becomes -1, while a zero x direction
        // leaves the scale unchanged.
        scale.x *= scale.x * OrientationComposite.x < 0f ? -1 : 1;
        transform.localScale = scale;
    }

    public void SetState(EnemyStates state)
    {
        State = state;
    }

    public void DisableMove()
    {
        CanMove = false;
    }

    public void EnableMove()
    {
        CanMove = true;
    }

    public void Damage(float damage)
    {
        MyHealth.Damage(damage);
    }

    public void Damage(float damage, Vector3 origin)
    {
        MyHealth.Damage(damage);
        // Every hit lowers health, but only hits of at least MinDamageToKnockdown (50 by default)
        // also knock the enemy down, and only if it has an EnemyKnockdown.
        if (damage >= MinDamageToKnockdown)
        {
            EnemyKnockdown ek = GetComponent<EnemyKnockdown>();
            if (ek != null)
            {
                ek.Knockdown(origin);
            }
        }
    }

    public void Kill()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        
    }
}
