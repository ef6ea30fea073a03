/*
 * Sets the Surprise trigger every frame while the player is within SightRadius. This continues
 * until Spawn creates the SpawnNaziHenchman object at SpawnPosition under ParentToSpawnTo, which
 * stops further triggers.
 */
using UnityEngine;

public class ChurchillBathtub : MonoBehaviour
{

    public GameObject ParentToSpawnTo;
    public GameObject SpawnNaziHenchman;
    [DraggablePoint]
    public Vector3 SpawnPosition;
    public GameObject Player;
    Animator MyAnimator;

    public float SightRadius = 2f;

    bool IsFinished;


    // Use this for initialization
    void Start()
    {
        MyAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (IsFinished == false && Vector3.Distance(Player.transform.position, this.transform.position) <= SightRadius)
        {
            MyAnimator.SetTrigger("Surprise");
        }        
    }

    public void Spawn()
    {
        // SpawnPosition is used as a world position; the parent only owns the new object in the
        // hierarchy.
        Instantiate(SpawnNaziHenchman, SpawnPosition, Quaternion.identity, ParentToSpawnTo.transform);
        IsFinished = true;
    }
}
