/*
 * Spawns the nazi prefab as a child of this portal, at spawnPosition's x and the portal's own y
 * and z.
 */
using UnityEngine;

public class NaziPortal : MonoBehaviour
{
    public GameObject nazi;
    public Transform spawnPosition;
    public bool viradoE;

   public void AtivarNazi(){
       GameObject naziInstanciado;
       naziInstanciado =Instantiate(nazi, new Vector3(spawnPosition.position.x, transform.position.y, transform.position.z), Quaternion.identity, transform);
       if (viradoE)
       {
            // With viradoE set, the clone's x scale becomes -1, which mirrors it horizontally.
            naziInstanciado.transform.localScale = new Vector3(-1, naziInstanciado.transform.localScale.y, naziInstanciado.transform.localScale.z);
       }
   }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
