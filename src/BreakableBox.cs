/*
 * Breakable prop that loses 25 points per player attack within its vertical band. Once points
 * reach zero, Update keeps setting the Destroy trigger, and Destroy spawns a random item at the
 * box's position before removing the box.
 */
using System.Collections.Generic;
using UnityEngine;

public class BreakableBox : MonoBehaviour
{
    public float Points = 100;

    public List<GameObject> SpawnableObjects;

    Animator MyAnimator, WoodenPiecesAnimator;

    // Use this for initialization
    void Start()
    {
        MyAnimator = GetComponent<Animator>();
        // Child index 1 must carry the Animator for the flying wooden pieces.
        WoodenPiecesAnimator = this.transform.GetChild(1).gameObject.GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        // From the default 100, four hits reach 0; the trigger is then set again every frame until
        // the object is gone.
        if(Points <= 0)
        {
            MyAnimator.SetTrigger("Destroy");
        }

    }

    public void Spawnner()
    {
        // Int range with an exclusive top; example: 3 items give index 0, 1 or 2.
        int randomNumber = Random.Range(0, SpawnableObjects.Count);
        Instantiate(SpawnableObjects[randomNumber], this.transform.position, Quaternion.identity, this.transform.parent);
    }

    public void Destroy()
    {
        Spawnner();
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("PlayerAttack"))
        {
            if(Mathf.Abs(collision.transform.parent.position.y - transform.position.y) <= 0.5f)
            {
                MyAnimator.SetTrigger("Hit");
                WoodenPiecesAnimator.SetTrigger("Throw");
                Points -= 25f;
            }
        }

    }
}
