using UnityEngine;

/// <summary>
/// Spawns a left and right pair facing each other, then removes this placeholder.
/// </summary>
public class EnemyMiscKissingNazi : MonoBehaviour
{
    //Variaveis do nazi da esquerda
    public GameObject LeftNazi;

    [DraggablePoint]
    public Vector3 LeftPosition;

    //Variaveis do nazi da direita
    public GameObject RightNazi;

    [DraggablePoint]
    public Vector3 RightPosition;

    public void SpawnGameObjects()
    {
        //Nazi da esquerda
        // The scale is set on the spawned copy, so the prefab itself is left as it is.
        Instantiate(LeftNazi, LeftPosition, Quaternion.identity, transform.parent).transform.localScale = new Vector3(1, 1, 1);

        //Nazi da direita
        Instantiate(RightNazi, RightPosition, Quaternion.identity, transform.parent).transform.localScale = new Vector3(-1, 1, 1);

        //Destroi esse boneco
        Destroy(gameObject);
    }
}
