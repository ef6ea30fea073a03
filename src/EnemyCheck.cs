using UnityEngine;

/// <summary>
/// While active, unlocks the door once the enemy group object has no children left.
/// </summary>
public class EnemyCheck : MonoBehaviour
{
    public bool IsActive;
    public GameObject EnemiesToDefeat;
    public Door DoorToUnlock;
    public GameObject WayFinder;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // With EnemiesToDefeat null this never unlocks, so Unlock must then be called from
        // elsewhere.
        if (IsActive && EnemiesToDefeat != null && EnemiesToDefeat.transform.childCount <= 0)
            Unlock();
    }

    public void Unlock()
    {
        // Cleared first so Update does not call Unlock again each frame.
        IsActive = false;

        if (WayFinder != null)
        {
            WayFinder.GetComponent<Animator>().SetTrigger("Unlocked");
        }

        if (DoorToUnlock != null)
        {
            DoorToUnlock.IsLocked = false;
        }
    }
}
