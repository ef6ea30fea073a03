/*
 * Toggles between the Open and Close animations on each player attack whose parent is within 0.5
 * units vertically.
 */
using UnityEngine;

public class wardrobeBehaviour : MonoBehaviour
{

    Animator MyAnimator;
    bool Opened;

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
            // Opened tracks which trigger was sent last, so successive hits alternate between
            // opening and closing.
            if (Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f && !Opened)
            {
                MyAnimator.SetTrigger("Open");
                Opened = !Opened;
            }
            else if(Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f && Opened)
            {
                MyAnimator.SetTrigger("Close");
                Opened = !Opened;
            }
        }
    }
}
