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
        LeftNazi.transform.localScale = new Vector3(1, 1, 1);
        // The prefab asset's scale is changed before spawning, so every later copy of that prefab
        // inherits the flip.
        Instantiate(LeftNazi, LeftPosition, Quaternion.identity, transform.parent);

        //Nazi da direita
        RightNazi.transform.localScale = new Vector3(-1, 1, 1);
        Instantiate(RightNazi, RightPosition, Quaternion.identity, transform.parent);

        //Destroi esse boneco
        Destroy(gameObject);
    }
}
