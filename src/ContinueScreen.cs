/*
 * Passes the continue and game-over choices to the CanvasControl on the object named GUICanvas,
 * which Start looks up by name.
 */
using UnityEngine;

public class ContinueScreen : MonoBehaviour
{
    public CanvasControl canvas;
    public void GameOver()
    {
        canvas.GameOver();
    }

    public void Continue()
    {
        canvas.ContinueGame();
    }

    void Start()
    {
        canvas = GameObject.Find("GUICanvas").GetComponent<CanvasControl>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
