using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, at the Menu, and plays commands as the player types them.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Host.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Host.Frame();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command);
    }

    /// <summary>What the commands print: sounds, ads and messages.</summary>
    protected static string Heard(params string[] commands)
    {
        var console = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        try { Do(commands); }
        finally { Console.SetOut(console); }
        return heard.ToString();
    }

    /// <summary>Picks the level on the level screen and starts it; one second is played.</summary>
    protected static void StartLevel(int level, int mission = 1) =>
        Do($"tap GameController SelectedMission {mission}", "tap UIScreensHandler setScreen 3",
            $"tap LevelSelectionUI LevelClicked {level}", "tap LevelSelectionUI startClicked", "wait 1");

    protected static GameObject O(string name) => Program.Find(name);
    protected static bool On(string name) => O(name).activeInHierarchy;
    protected static T Of<T>(string name) => O(name).GetComponent<T>();
    protected static string Text(string name) => Of<Text>(name).text;
    protected static string At(string name) => O(name).transform.position.ToString();

    protected static Enemy_Behaviour[] Guards() => Host.Objects
        .Where(g => g.name == "Enemy_Behaviour(Clone)").Select(g => g.GetComponent<Enemy_Behaviour>()).ToArray();
}
