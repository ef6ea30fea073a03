using UnityEngine;

//A way for objects in animators to call common actions on their objects
public class CommonAnimationActions : MonoBehaviour {

    /// <summary>
    /// Called by animation events by name; renaming breaks those events.
    /// </summary>
    private void Disable()
    {
        this.gameObject.SetActive(false);
    }

    private void DestroySelf()
    {
        Destroy(this.gameObject);
    }

}
