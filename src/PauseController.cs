using UnityEngine;
using  UnityEngine.SceneManagement;
public class PauseController : MonoBehaviour
{
    public GameObject Canvas;
    public GameObject PauseScreen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Index comes from the pause screen buttons; indices outside 0 to 3 do nothing.
    /// </summary>
    public void action(int ActionIndex){
        switch(ActionIndex){
            case 0: //Voltar o jogo
                Canvas.GetComponent<CanvasControl>().IsPaused = false;
                PauseScreen.SetActive(false);
                break;
            case 1: //Pesquisa de satisfação
                Application.OpenURL("https://forms.example/survey");
                break;
            case 2: //Kickstarter pro jogo
                Application.OpenURL("https://crowdfunding.example/projects/game");
                break;
            case 3: //Voltar para o menu
                Canvas.GetComponent<CanvasControl>().AtivarPause();
                SceneManager.LoadScene("TitleScreen");
                break;

        }
    }
}
