using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public SceneController sceneControler;
    // Start is called before the first frame update
    void Start()
    {
        // Shows the game-over screen for three seconds before fading to the title.
        Invoke("ChamarTitleScreen", 3f);
    }

    public void ChamarTitleScreen()
    {
        sceneControler.FadeToScene("TitleScreen");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
