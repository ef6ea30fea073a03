using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaves : MonoBehaviour
{
    public Transform[] spawnTransform;
    //Prefabs inimigo
    public GameObject nazi;
    //Animadores dos pipes
    public Animator[] Pipes;
    //Numero da onda atual 
    public int numeroOnda;

    //Inicia a coroutine da onda
    public void OndaIniciada() {
        StartCoroutine("IniciarOnda");
    }

    //Aciona os pipes e reinicia a onda
    IEnumerator IniciarOnda() {
        // Only the first two pipes are used (i = 0 and 1); Pipes must hold at least two entries.
        for (int i = 0; i <= 1; i++)
        {
            Pipes[i].SetTrigger("IniciarOnda");
            yield return new WaitForSeconds(1.0f);
        }

        yield return new WaitForSeconds(4f);
        OndaIniciada();
    }

    //Instancia um inimigo no primeiro ponto de spawn
    public void CriarInimigoE()
    {
        GameObject newNazi;
        // The enemy is parented to the spawn point, so it moves with that transform.
        newNazi = Instantiate(nazi, spawnTransform[0].position, Quaternion.identity, spawnTransform[0]);
        newNazi.transform.localScale = new Vector3(1, 1, 1);
    }

    //Instancia um inimigo no segundo ponto de spawn
    public void CriarInimigoD()
    {
        GameObject newNazi;
        newNazi = Instantiate(nazi, spawnTransform[1].position, Quaternion.identity, spawnTransform[1]);
        // A scale x of -1 flips the enemy to face the opposite way from the one spawned at the
        // first point.
        newNazi.transform.localScale = new Vector3(-1, 1, 1);
    }

    // Start is called before the first frame update
    void Start()
    {
        OndaIniciada();
    }

    // Update is called once per frame
    void Update()
    {
        
    }    
}
