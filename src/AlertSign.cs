using UnityEngine;

/// <summary>
/// Spawns the interaction and door alerts above this object when the scene starts.
/// </summary>
public class AlertSign : MonoBehaviour
{
    public GameObject DoorEnterAlert;
    public GameObject InteractionAlert;

    GameObject DE;
    GameObject IA;

    // Start is called before the first frame update
    void Start()
    {
        IA = GameObject.Instantiate(this.InteractionAlert);
        // The interaction alert sits 5 units above and the door alert 4.5 units above, so the two
        // do not overlap.
        IA.transform.position = new Vector2(transform.position.x, transform.position.y + 5);

        DE = GameObject.Instantiate(DoorEnterAlert);
        DE.transform.position = new Vector2(transform.position.x, transform.position.y + 4.5f);

    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
