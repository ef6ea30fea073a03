using UnityEngine;

/// <summary>
/// Holds the group's current state; the IEnemyGroupState components on the same object react to
/// changes in it.
/// </summary>
public class EnemyGroupControl : MonoBehaviour
{
    public EnemyGroupStates State;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
   
    }

    public void SetState(EnemyGroupStates state)
    {
        State = state;
    }
}
