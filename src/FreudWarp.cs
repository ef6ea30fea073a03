using UnityEngine;
using UnityEngine.SceneManagement;

public class FreudWarp : MonoBehaviour
{
    public GameObject FreudCinematic_GO;
    public bool GoToLastScene;
    public int SceneToWarp;
    int sceneId;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadScene()
    {
        SceneManager.LoadScene(sceneId);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The player is hidden at once, while the load waits five seconds for the cinematic.
        if (collision.tag.Equals("Player")) {
            //ATIVA A CINEMÁTICA
            FreudCinematic_GO.SetActive(true);

            //DESABILITA O PLAYER
            GameObject playerGO = collision.gameObject;
            playerGO.SetActive(false);

            sceneId = SceneToWarp;

            if (GoToLastScene) 
            {
                //PASSA A CENA DE MEMÓRIA PARA CENA ANTERIOR
                sceneId = PlayerPrefs.GetInt("LastScene", SceneToWarp);
                // Flag read after the load to tell a return trip from a forward warp.
                PlayerPrefs.SetInt("LoadLastSceneFromStairs", 1);
            } 
            else 
            {
                PlayerPrefs.SetInt("LoadLastSceneFromStairs", 0);
            }

            //CHAMA O LOAD DA CENA
            Invoke("LoadScene", 5f);
            
            //PASSA A CENA ATUAL PARA AS MEMÓRIAS
            PlayerPrefs.SetInt("LastScene", SceneManager.GetActiveScene().buildIndex);
        }
    }
    
}
