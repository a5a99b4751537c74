using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene from empty PlayerPrefs, as the program does, and reads what it printed.
public abstract class Play
{
    protected static readonly Dictionary<string, (int coins, int gems)> Payouts = new Dictionary<string, (int, int)>
    {
        ["Buchets[0]"] = (0, 80), ["Buchets[1]"] = (100000, 0), ["Buchets[2]"] = (0, 1200),
        ["Buchets[3]"] = (0, 6500), ["Buchets[4]"] = (0, 14000),
    };
    private readonly StringWriter output = new StringWriter();
    protected Scene scene;

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
    }

    protected functions game => scene.Game;
    protected string Printed => output.ToString();
    // The result is drawn when the chest opens and paid when the reel stops.
    protected string Won => game.ScrollEndCard.sprite.name.Split('[')[0];

    // Loads the scene over these saved PlayerPrefs.
    protected void Load(params (string key, int value)[] saved)
    {
        foreach ((string key, int value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        scene = new Scene();
    }

    protected void Press(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Null(scene.Press(line));
        }
    }

    protected int Refusals()
    {
        return Printed.Split("sound: noBtn").Length - 1;
    }
}
