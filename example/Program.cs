// The start: does the host's part only. Registers the levels that Scenes builds, loads level 0 and runs
// frames for the seconds given on the command line, printing each level loaded and the state the game ends in.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
        Engine.LevelLoaded += (index, name) => Console.WriteLine($"{Time.time,7:0.00}s level {index} {name}");
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Run(seconds);
        Console.WriteLine($"{Time.time,7:0.00}s in level {Application.loadedLevel} {Application.loadedLevelName}; " +
            $"money {AWE_trueGlobal.Money}, stars {AWE_trueGlobal.MoneyStars}; errors {Engine.Errors.Count}");
    }
}
