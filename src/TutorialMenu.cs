/*
 * Toggles the main-menu tutorial. It plays the monitor's static animation, hides the menu buttons
 * and shows the tutorial 0.3 s later, and Escape reverses this. NewGame saves the starting lives,
 * health and science bar to PlayerPrefs.
 */
using UnityEngine;

public class TutorialMenu : MonoBehaviour
{
    public Animator monitor;
    public GameObject botoesMenu;
    public GameObject tutorial;
    public bool tutorialAtivado;
    public void NewGame()
    {

        

        PlayerPrefsManager.SET_VIDASPLAYER(3);
        PlayerPrefsManager.SET_LIFEPLAYER(100);
        PlayerPrefsManager.SET_ScienceBar(0);

        Debug.Log("Player prefs de player definidos");
    }
    public void IniciarTutorial()
    {
        monitor.SetFloat("ativarTutorial", 1);
        monitor.Play("Monitor_chiado");
        botoesMenu.SetActive(false);
        // Invoke calls the method by name, so the string must match AtivarTutorial exactly.
        Invoke("AtivarTutorial", 0.3f);
    }
    public void AtivarTutorial()
    {
         tutorialAtivado = true;
        tutorial.SetActive(true);
        
    }
    public void DesativarTutorial()
    {
       
        tutorial.SetActive(false);
        monitor.SetFloat("ativarMenu", 2);
        monitor.SetFloat("ativarTutorial", 3);
        monitor.Play("Monitor_chiado");
        Invoke("AtivarMenu", 0.3f);
    }
    public void AtivarMenu()
    {
        botoesMenu.SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        tutorialAtivado = false;
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held. Clearing tutorialAtivado right after the
        // call runs DesativarTutorial only once.
        if(tutorialAtivado && Input.GetKey(KeyCode.Escape))
        {
            Debug.Log("Voltar");
            DesativarTutorial();
            tutorialAtivado = false;
        }
    }
}
