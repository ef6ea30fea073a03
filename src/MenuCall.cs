/*
 * Menu-flow singleton that loads scenes by name and, every frame, reacts to the active scene. On
 * the title screen, Return goes to Home, and on stage selection it goes to Loading. On player
 * selection, Return swaps the tag sprite, plays the select animation and sound, and fades to stage
 * selection after two seconds. From Loading it moves on to EinsteinRoom after two seconds, and
 * from Elevator to the clocktower. The scene is read once in Start, so loadMenu keys off the scene
 * in which this object started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MenuCall : MonoSingleton<MenuCall>
{
    public string nomeCena;
    Scene scene;

    //player selection
    public SpriteRenderer tagPlayer;
    public Sprite imagem;
    public SpriteRenderer spritePlayer;
    public Sprite imagemPlayer;
    public Animator playerSelection;
    public bool playerSelecionado;
    public SceneController sceneController;

    public void ChamarCena(string cenaChamada)
    {
        SceneManager.LoadScene(cenaChamada);
    }

   
        //carrega a cena 
    public void LoadGame()
    {
        SceneManager.LoadScene("EinsteinRoom");   
    }

    public void loadStage()
    {
        // Fades through the assigned SceneController instead of loading at once.
        sceneController.FadeToScene("StageSelection");
    }

    public void loadClock()
    {
        SceneManager.LoadScene("S01-Clocktower");
    }

    public void loadTitle()
    {
        SceneManager.LoadScene("TitleScreen");
    }
    // Start is called before the first frame update
    void Start()
    {
        
        scene = SceneManager.GetActiveScene();
        if (scene.name == "Loading")
        {
            //carrega a cena em 2 segundos (animação de loading)
            Invoke("LoadGame", 2);
        }
        playerSelecionado = false;
        
    }
    public void Quit()
    {
        Application.Quit();
    }
        public void loadMenu()
    {
       
        //title
        if (scene.name == "TitleScreen")
        {
            
                Debug.Log("title screen ativada");
            if (Input.GetKeyDown(KeyCode.Return))
            {
                SceneManager.LoadScene("Home");
            }
            
        }
        //stage selection
        else if (scene.name == "StageSelection")
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                SceneManager.LoadScene("Loading");
            }
        }
        //player selection
        else if (scene.name == "PlayerSelection")
        {
            // Because loadMenu runs every frame, this flag limits the selection to the first
            // Return press.
            if (!playerSelecionado)
            {
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    tagPlayer.sprite = imagem;
                    playerSelection.Play("Einstein_OnSelect");
                    playerSelecionado = true; 
                    AudioController.Play("Button - Yes Selected");
                    Invoke("loadStage", 2);
                }
            }
        }
        //clocktower
        else if(scene.name == "Elevator")
        {
            // In Elevator an Invoke is queued on every frame. The first one fires five seconds
            // after this branch is first reached.
            Invoke("loadClock", 5);
            
        }
        else if (scene.name == "Final")
        {
        }

        Debug.Log("Active scene is '" + scene.name + "'.");
        

    }
    public void OpenUrl()
    {
        Application.OpenURL("https://crowdfunding.example/projects/game");
    }
   
    public void LoadTitleScreen()
    {
        SceneManager.LoadScene("TitleScreen");
    }

    // Update is called once per frame
    void Update()
    {
        loadMenu();
    }
}
