/*
 * When a Player-tagged collider enters, loads either a fixed build index or the saved LastScene,
 * and sets the stairs flag that CheckLoadLastScene reads.
 */
using UnityEngine;


public class Warp : MonoBehaviour
{

    public bool GoToLastScene;
    public int SceneToWarp;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            GameObject collidingObject = collision.gameObject;

            int sceneID = SceneToWarp;

            if (GoToLastScene)
            {
                // Falls back to SceneToWarp when no LastScene key exists.
                sceneID = PlayerPrefs.GetInt("LastScene", SceneToWarp);

                PlayerPrefs.SetInt("LoadLastSceneFromStairs", 1);
            } else
            {
                PlayerPrefs.SetInt("LoadLastSceneFromStairs", 0);
            }

            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneID);

            // LoadScene finishes in a later frame, so the index saved here is still this scene's.
            PlayerPrefs.SetInt("LastScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }
    }
}
