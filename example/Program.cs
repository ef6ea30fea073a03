using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts a new game, loads the stage and plays it. Each line of standard input is one frame's held
/// input: "left", "right", "up", "down" and button names (Fire1, Jump, Special, Taunt, Pause); a number
/// on the line holds that input for so many frames. Prints each change of the player and the enemy,
/// and each scene load.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Stage.NewGame();
        SceneManager.AddScene("Stage");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("scene " + scene.name);
            if (scene.name == "Stage") Stage.Build();
        };
        SceneManager.LoadScene("Stage");
        string line, player = null, enemy = null;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = words.Where(w => w.All(char.IsDigit)).Select(int.Parse).DefaultIfEmpty(1).First();
            Input.Clear();
            Input.SetAxis("Horizontal", words.Contains("right") ? 1 : words.Contains("left") ? -1 : 0);
            Input.SetAxis("Vertical", words.Contains("up") ? 1 : words.Contains("down") ? -1 : 0);
            foreach (string button in words.Where(w => !w.All(char.IsDigit) && !"left right up down".Split(' ').Contains(w)))
                Input.SetButton(button, true);
            for (int i = 0; i < frames; i++)
            {
                Engine.Step();
                player = Report("player", Describe(Stage.Player), player);
                enemy = Report("enemy", Describe(Stage.Enemy), enemy);
            }
        }
    }

    static string Report(string who, string now, string before)
    {
        if (now != before) Console.WriteLine($"{Engine.frameCount,5} {who} {now}");
        return now;
    }

    static string Describe(GameObject actor)
    {
        if (actor == null) return "gone";
        var p = actor.transform.position;
        string where = string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", p.x, p.y);
        var player = actor.GetComponent<PlayerControl>();
        if (player != null)
        {
            var health = actor.GetComponent<PlayerHealth>();
            return $"{player.State} at {where} points {health.Points} lives {health.Lives}";
        }
        return $"{actor.GetComponent<EnemyControl>().State} at {where} points {actor.GetComponent<EnemyHealth>().Points}";
    }
}
