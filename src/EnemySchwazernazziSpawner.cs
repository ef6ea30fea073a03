/*
 * Spawns the boss once and gives it an HP bar. Awake loads the bar prefab from Resources, so it
 * must run before Spawn. StartAnimation only fires this object's Animator trigger, and DestroyIt
 * removes the spawner.
 */
using UnityEngine;

public class EnemySchwazernazziSpawner : MonoBehaviour
{

    //Variáveis do nazi 200 IQ
    public bool Finished;
    public GameObject Schwazernazzi;

    //Variaveis da HP bar
    public GameObject SchwazerHPBar;
    public GameObject SchwazerHPBarInstanciado;
    public GameObject instanciador;

    public void Awake()
    {
        SchwazerHPBar = Resources.Load<GameObject>("HPBar_schwazernazzi");
    }
    
    public void StartAnimation()
    {
        GetComponent<Animator>().SetTrigger("Start");
    }

    public void Spawn()
    {
        Finished = true;

        //Spawnando o nazi
        Instantiate(Schwazernazzi, this.transform.position, Quaternion.identity, this.transform.parent);

        //Spawnando a HPBar dele
        SchwazerHPBarInstanciado = Instantiate(SchwazerHPBar, instanciador.GetComponent<RectTransform>().anchoredPosition, Quaternion.identity);
        // Passing false keeps the position given to Instantiate as a local one, so the bar sits at
        // the instanciador anchoredPosition offset inside that RectTransform.
        SchwazerHPBarInstanciado.transform.SetParent(instanciador.GetComponent<RectTransform>(), false);
    }

    public void DestroyIt()
    {
        Destroy(this.gameObject);
    }
}
