/*
 * Fires the Unlocked trigger on this object's Animator when Activate is called.
 */
using UnityEngine;

public class WayFinder : MonoBehaviour
{
    public void Activate()
    {
        GetComponent<Animator>().SetTrigger("Unlocked");
    }
}
