using UnityEngine;
using UnityEngine.EventSystems;
public class BotoesHome : MonoBehaviour
{
    public GameObject newGame;
    public GameObject myEventSystem;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void AtivarNew()
    {
        // Only changes which object the event system selects first; current selection is
        // untouched.
        myEventSystem.GetComponent<EventSystem>().firstSelectedGameObject = newGame;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
