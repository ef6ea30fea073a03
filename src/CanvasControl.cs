/*
 * In-game canvas logic. It pauses by setting Time.timeScale, spawns the continue panel, shows the
 * Danger Room result panel, restores the player on continue and leaves for GameOver. Each of these
 * actions flips IsPaused through AtivarPause, so the calls pair up: AtivarContinue pauses, and
 * ContinueGame or GameOver unpauses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CanvasControl : MonoBehaviour
{
    public GameObject painelContinueInstanciado;
    public GameObject continueScreen; //prefab
    public GameObject pauseScreen;
    public GameObject instanciador;
    public SceneController sceneController;
    public KillCount killCount;
    public GameObject[] DangerRoomUI;
    public bool IsPaused;//usado para interromper EventosDangerRoom

    public PlayerHealth HealthControl;
    private PlayerControl playerControl;

    void Start()
    {
        continueScreen = Resources.Load("continueScreen") as GameObject;
        HealthControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        sceneController = GameObject.Find("Game Master").GetComponentInChildren<SceneController>();
        // The canvas renders through the CameraController's child camera.
        GetComponent<Canvas>().worldCamera = MonoSingleton<CameraController>.instance.camera;

    }
    public void GerenciarPause()
    {

        // timeScale is set from IsPaused every frame before input is read, so clearing IsPaused
        // from another script is enough to resume.
        Time.timeScale = IsPaused ? 0 : 1;

        if (Input.GetButtonDown("Pause"))
        {
            IsPaused = !IsPaused;
            pauseScreen.gameObject.SetActive(IsPaused);
            // Gives UI focus to the object named ResumeGame, so the menu can be used with keys or
            // a gamepad.
            EventSystem.current.SetSelectedGameObject(GameObject.Find("ResumeGame"));
        }
        else return;
    }
    public void AtivarPause()
    {
        IsPaused = !IsPaused;
        Time.timeScale = IsPaused ? 0 : 1;
    }
    public void AtivarContinue()
    {
        AtivarPause();
        // The panel is parented to instanciador without keeping its world position, so its layout
        // comes from the prefab's RectTransform under that parent.
        painelContinueInstanciado = Instantiate(continueScreen, instanciador.GetComponent<RectTransform>().anchoredPosition, Quaternion.identity);
        painelContinueInstanciado.transform.SetParent(instanciador.GetComponent<RectTransform>(), false);
    }
    public void FimDangerRoom()
    {
        AtivarPause();
        // DangerRoomUI must hold at least two objects: index 0 is hidden and index 1 is shown.
        DangerRoomUI[0].SetActive(false);
        DangerRoomUI[1].SetActive(true);
        killCount.AtualizarPainel();
    }
    public void ContinueGame()
    {
        // Resets to three lives and 100 health and saves both to PlayerPrefs before the player can
        // move and be hit again.
        HealthControl.Lives = 3;
        HealthControl.Points = 100f;
        PlayerPrefsManager.SET_LIFEPLAYER(HealthControl.Points);
        PlayerPrefsManager.SET_VIDASPLAYER(HealthControl.Lives);
        playerControl.State = PlayerStates.Idle;
        playerControl.CanMove = true;
        playerControl.IsHittable = true;
        if (instanciador.GetComponentInChildren<ContinueScreen>())//sleciona o painel filho do instanciador e destroy ele
        {
            Destroy(instanciador.GetComponentInChildren<ContinueScreen>().gameObject); //tem que por o componente e ele pegar o gameObject pois o .gameObject dele é travado  
        }
        else Debug.Log("Sem painel no instanciador");


        // Undoes the pause set by AtivarContinue, so time is running again before Ressucitar is
        // called.
        AtivarPause();
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDeath>().Ressucitar();

    }

    public void GameOver()
    {
        // Leaves the pause the continue screen set, so the fade's scaled wait can end.
        AtivarPause();
        // Without a SceneController, the scene loads at once instead of fading.
        if (sceneController != null)
            sceneController.FadeToScene("GameOver");
        else
            SceneManager.LoadScene("GameOver");    
    }

    // Update is called once per frame
    void Update()
    {
        GerenciarPause();
    }
}
