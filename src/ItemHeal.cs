using UnityEngine;

public class ItemHeal : MonoBehaviour
{
    public float HealingAmount;

    BoxCollider2D ObjectCollider;

    // Use this for initialization
    void Start()
    {
        ObjectCollider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
    }

    public void ActivateCollider()
    {
        // Turns on the pickup collider after a delay, likely from an animation event.
        ObjectCollider.enabled = true;
    }
}
