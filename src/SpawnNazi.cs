using UnityEngine;

public class SpawnNazi : MonoBehaviour
{
    //Variáveis
    public EnemyWaves Instanciar;
    public void NovoInimigo()
    {

    }

    /// <summary>
    /// 0 creates an E enemy, 1 a D enemy; any other value spawns nothing.
    /// </summary>
    public void IniciarCriacaoE(int valor)
    {
        if (valor == 0)
        {
            Instanciar.CriarInimigoE();
        }else if(valor == 1)
        {
            Instanciar.CriarInimigoD();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
