using UnityEngine;



/// <summary>
/// Sets the alert animator's Action flag while any collider is inside the trigger.
/// </summary>
public class DoorEnterBehaviour : MonoBehaviour
{
    GameObject DoorEnterAlert;
    Animator DoorEnterAnimator;

    void Awake()
    {
        DoorEnterAnimator = transform.GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        DoorEnterAlert = transform.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Reacts to every collider, not only the player.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        DoorEnterAnimator.SetBool("Action", true);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        DoorEnterAnimator.SetBool("Action", false);
    }

}
