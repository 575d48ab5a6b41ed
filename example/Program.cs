// The start: does the host's part only. Registers the levels that Scenes builds, loads level 0 (or the level given
// after the seconds, as Unity's editor plays any scene) and runs frames for the seconds given on the command line,
// printing each level loaded and the state the game ends in.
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
        Application.LoadLevel(args.Length > 1 ? int.Parse(args[1]) : 0);
        Engine.Run(seconds);
        Console.WriteLine($"{Time.time,7:0.00}s in level {Application.loadedLevel} {Application.loadedLevelName}; " +
            $"score {AWE_trueGlobal.team1_points}:{AWE_trueGlobal.team2_points}, clock {AWE_trueGlobal.min}:{AWE_trueGlobal.sec:00}; " +
            $"money {AWE_trueGlobal.Money}, stars {AWE_trueGlobal.MoneyStars}; errors {Engine.Errors.Count}");
    }
}
