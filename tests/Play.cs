using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with the typed commands, as a player would.</summary>
public abstract class Play
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "animal-hunt-tests.json");

    /// <summary>A first start of the game, with only the saved values that save writes.</summary>
    protected static void Open(Action save = null)
    {
        File.Delete(prefs);
        Host.Reset(prefs);
        save?.Invoke();
        Scenes.Start(prefs);
    }

    /// <summary>Starts the game again; it finds what the last start saved.</summary>
    protected static void Restart() => Scenes.Start(prefs);

    /// <summary>Opens sub-level sub of level from the menu, with every level unlocked, and taps past the cut scene into play.</summary>
    protected static void Level(int level, int sub = 0)
    {
        Open(() =>
        {
            PlayerPrefs.SetInt("Savanna", 1);
            PlayerPrefs.SetInt("Mountains", 1);
            PlayerPrefs.SetInt("Level Number", level);
        });
        Do($"click Menu_Manager.Button_SubLevel {sub}", "wait 1");
        Assert.Equal(Scenes.levelData.levelNames[level], Scene);
        Do("click InGameMenu.ScreenTapPlay", "wait 3.1");
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    /// <summary>What the commands print.</summary>
    protected static string Printed(params string[] lines) => Printed(() => Do(lines));

    protected static string Printed(Action play)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { play(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static bool Shown(string name) => Scenes.Named(name).activeInHierarchy;
    protected static string Text(string name) => Scenes.Named(name).GetComponent<Text>().text;
    protected static float Fill(string name) => Scenes.Named(name).GetComponent<Image>().fillAmount;
    protected static float Value(string name) => Scenes.Named(name).GetComponent<Slider>().value;
    protected static int Option(string name) => Scenes.Named(name).GetComponent<Dropdown>().value;
}
