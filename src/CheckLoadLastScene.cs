/*
 * On scene start, moves the camera's follow target to a player position saved in PlayerPrefs when
 * a warp flag asks for it.
 */
using UnityEngine;

public class CheckLoadLastScene : MonoBehaviour
{
    GameObject FollowObject;

    void Start()
    {
        // A CameraController must sit on the same object; its m_target is the object that gets
        // moved.
        FollowObject = GetComponent<CameraController>().m_target;

        int isLastLevelWarp = PlayerPrefs.GetInt("LoadLastScene", 0);
        int isLastLevelWarpFromStairs = PlayerPrefs.GetInt("LoadLastSceneFromStairs", 0);

        float x = 0;
        float y = 0;

        // The stairs flag wins over the plain flag; each is cleared after use.
        if (isLastLevelWarpFromStairs > 0)
        {
            x = PlayerPrefs.GetFloat("LastPlayerStairsX");
            y = PlayerPrefs.GetFloat("LastPlayerStairsY");
            PlayerPrefs.SetInt("LoadLastSceneFromStairs", 0);
        }
        else if (isLastLevelWarp > 0)
        {
            x = PlayerPrefs.GetFloat("LastPlayerX");
            y = PlayerPrefs.GetFloat("LastPlayerY");
            PlayerPrefs.SetInt("LoadLastScene", 0);
        }

        // This also runs when neither flag is set, so the target is then placed at (0, 0) and z is
        // always 0.
        FollowObject.transform.position = new Vector3(x, y);
    }

    void Update()
    {
        
    }
}
