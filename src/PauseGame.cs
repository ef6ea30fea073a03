using UnityEngine;

/// <summary>
/// Holds the pause flag and screen reference.
/// </summary>
public class PauseGame : MonoBehaviour
{
    public bool IsPaused;
    public GameObject PauseScreen;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
