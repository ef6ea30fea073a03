using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controla a mudança de cenas
/// </summary>
public class SceneController : MonoSingleton<SceneController>
{
    /// <summary>
    /// Stores the animation component for the screen fade
    /// </summary>
    public Animator fade;

    // Use this for initialization
    void Start()
    {   
        // Turns the fade object on at scene start so it can play its own animation.
        fade.gameObject.SetActive(true);
    }

    //Faz um fade antes de mudar de cena
    public void FadeToScene(string name)
    {
        StartCoroutine(FadeToSceneRoutine(name));
    }

    IEnumerator FadeToSceneRoutine(string name)
    {
        // Waits one second so the fade-out can finish before the scene is replaced; the clip
        // should last about that long.
        fade.Play("fade-out");
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(name);
    }
}
