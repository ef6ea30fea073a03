/*
 * Records the scene that is active at Start so it can be reloaded later, and runs timed UI steps:
 * destroying z3Painel 2 seconds after InvocarDestroy, hiding z3BugCatcher and showing iconZ3 1
 * second after DesativarBugCatcher, and reloading the scene 3 seconds after IniciarRestart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BugCatcher : MonoBehaviour
{   
    Scene scene;
    public GameObject z3BugCatcher;
    public GameObject iconZ3;
    public GameObject z3Painel;

    public void InvocarDestroy()
    {
        Invoke("DesativarPainel", 2f);
    }

    public void DesativarPainel()
    {
        Destroy(z3Painel);
    }

    void Start()
    {
        //Carregar cena atual
        scene = SceneManager.GetActiveScene();
        Debug.Log("A cena que estamos é a: " + scene.name);
    }

    public void RestartCheckpoint()
    {
        // Reloads by name the scene recorded in Start, so the level restarts from its beginning.
        SceneManager.LoadScene(scene.name);
    }

    public void DesativarBugCatcher()
    {
        StartCoroutine("DesativarZ3");
    }

    public void IniciarRestart()
    {
        Invoke("RestartCheckpoint", 3f);
    }

    IEnumerator DesativarZ3()
    {
        yield return new WaitForSeconds(1f);
        z3BugCatcher.SetActive(false);
        iconZ3.SetActive(true);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
