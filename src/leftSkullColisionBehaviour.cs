/*
 * Draws the sprite on the OverColliders layer when the tagged player is at or above it, and on
 * Collideable otherwise, checking every frame.
 */
using UnityEngine;

public class LeftSkullColisionBehaviour : MonoBehaviour {

    GameObject PlayerFeet;

    // Use this for initialization
    void Start () {
        PlayerFeet = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
        if (PlayerFeet.transform.position.y >= transform.position.y){
            GetComponent<SpriteRenderer>().sortingLayerName = "OverColliders";
        }
        else{
            GetComponent<SpriteRenderer>().sortingLayerName = "Collideable";
        }
    }
}
