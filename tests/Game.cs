using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the console host as a player types, and reads what the player sees.
/// </summary>
public abstract class Game
{
    readonly StringWriter output = new StringWriter();

    protected Game()
    {
        Console.SetOut(output);
    }

    protected string Output => output.ToString();

    // The game started on a scene, the character picked before as level selection leaves it.
    protected static void Start(string scene, string character = "DarkFox")
    {
        Host.Start(scene);
        PlayerPrefs.SetString("SelectPlayer", character);
    }

    protected static void Type(params string[] commands)
    {
        foreach (string command in commands)
            Host.Do(command);
    }

    protected static void WaitFor(string name)
    {
        for (int i = 0; i < 600 && !Shown(name); i++)
            Host.Do("wait 0.1");
        Assert.True(Shown(name), name + " never shown");
    }

    protected static bool Shown(string name) => GameObject.Find(name);

    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static Vector3 PositionOf(string name) => GameObject.Find(name).transform.position;

    protected static void ToLevelSelection(string character) =>
        Type("wait 12", "click Play", "wait 4", "click " + character, "click Play", "wait 2");

    protected static void TakeKeyAndCrown() =>
        Type("move Player Key", "wait 0.1", "click EquipRight", "wait 0.1", "move Player Crown", "wait 0.1", "click EquipRight", "wait 0.1");

    protected static void Win() => Type("move Player LevelEnd", "wait 4");

    protected static void Lose() => Type("move Player Laser1", "wait 4");
}
