/*
 * Plays the Hit animation when a PlayerAttack trigger touches it and the attack's parent is within
 * 0.5 units vertically of this object.
 */
using UnityEngine;

public class Blackboard : MonoBehaviour
{
    Animator MyAnimator;

    // Use this for initialization
    void Start()
    {
        MyAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("PlayerAttack"))
        {
            if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f)
            {
                MyAnimator.SetTrigger("Hit");
            }
        }
    }
}
