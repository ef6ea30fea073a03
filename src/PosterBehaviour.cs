using UnityEngine;

public class PosterBehaviour : MonoBehaviour
{
    public GameObject enemyWithIdle;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {  if(enemyWithIdle != null){
        // Only layer 0 of the enemy's animator is checked; the poster animation stops while that
        // enemy idles.
        if (enemyWithIdle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle Poster"))
        {
            GetComponent<Animator>().SetBool("StopAnim", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("StopAnim", false);
        }

    }
    }
}
