using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Helpers the tests share: a fresh engine, the example's stage, input held over frames.</summary>
public static class Play
{
    /// <summary>A new game on the example's stage, loaded and run for one frame.</summary>
    public static void NewStage()
    {
        Engine.Reset();
        Stage.NewGame();
        SceneManager.AddScene("Stage");
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Stage") Stage.Build(); };
        SceneManager.LoadScene("Stage");
        Engine.Step();
    }

    /// <summary>Holds the axes and buttons for the frames, then lets go.</summary>
    public static void Hold(int frames, float horizontal = 0, float vertical = 0, params string[] buttons)
    {
        Input.SetAxis("Horizontal", horizontal);
        Input.SetAxis("Vertical", vertical);
        foreach (string b in buttons) Input.SetButton(b, true);
        Engine.Step(frames);
        Input.Clear();
    }

    /// <summary>Presses a button for one frame.</summary>
    public static void Press(string button) => Hold(1, 0, 0, button);
}
