/*
 * Arena trigger. When the Player enters, it locks the CameraController at LockPosition. Once
 * EnemiesToDefeat has no children left, it frees the camera, fires the WayFinder animator's
 * Unlocked trigger and unlocks the door.
 */
using UnityEngine;

public class CameraLock: MonoBehaviour
{
    public Camera MyCamera;
    public bool IsActive;
    [DraggablePoint]
    public Vector3 LockPosition;
    public GameObject EnemiesToDefeat;
    public Door DoorToUnlock;
    private CameraController MyCameraScript;
    public GameObject WayFinder;

    // Use this for initialization
    void Start()
    {
        // Searches the camera's own object and its parents, since the controller sits above the
        // child Camera.
        MyCameraScript = MyCamera.GetComponentInParent<CameraController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked only while active, so Unlock runs once per lock. If no enemy group is set, the
        // lock holds until Unlock is called directly.
        if (IsActive && EnemiesToDefeat != null && EnemiesToDefeat.transform.childCount <= 0)
        {
            Unlock();
        }
    }

    public void Lock()
    {
        IsActive = true;
        MyCameraScript.IsLocked = true;
        MyCameraScript.LockPosition = LockPosition;
    }

    public void Unlock()
    {
        IsActive = false;
        MyCameraScript.IsLocked = false;
        if (WayFinder != null)
        {
            WayFinder.GetComponent<Animator>().SetTrigger("Unlocked");
        }
        if (DoorToUnlock != null)
        {
            DoorToUnlock.IsLocked = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(!IsActive && collision.tag.Equals("Player"))
        {
            Lock();
        }
    }
}
