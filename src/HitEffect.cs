using UnityEngine;

public class HitEffect : MonoBehaviour
{
    /// <summary>
    /// Picks a random hit animation, from 1 to 5, on start.
    /// </summary>
    void Start()
    {
        GetComponent<Animator>().SetInteger("Hit", Random.Range(1, 6));
    }
    void Update()
    {
        
    }
}
