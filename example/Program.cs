// The start: does the host's part only. Registers the levels that Scenes builds, loads level 0 (or the level given
// after the seconds, as Unity's editor plays any scene) and runs frames for the seconds given on the command line,
// printing each level loaded and the state the game ends in. Lines on standard input, `SECONDS NAME` or
// `SECONDS X Y`, are the player's presses: over the GUI element named NAME, or at a screen point in pixels.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
        Engine.LevelLoaded += (index, name) => Console.WriteLine($"{Time.realtimeSinceStartup,7:0.00}s level {index} {name}");
        Scenes.Register();
        Application.LoadLevel(args.Length > 1 ? int.Parse(args[1]) : 0);
        string line;
        while (Console.IsInputRedirected && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2) continue;
            float at = float.Parse(words[0], CultureInfo.InvariantCulture);
            if (at > seconds) break;
            Engine.Run(at - Time.realtimeSinceStartup);
            var element = words.Length == 2 ? GameObject.Find(words[1]) : null;
            if (words.Length == 2 && element == null)
            {
                Console.WriteLine($"{Time.realtimeSinceStartup,7:0.00}s {words[1]} is not in the scene");
                continue;
            }
            var p = element != null ? Vector3.Scale(element.transform.position, new Vector3(Screen.width, Screen.height, 0))
                : new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
            Console.WriteLine($"{Time.realtimeSinceStartup,7:0.00}s press {string.Join(" ", words, 1, words.Length - 1)} at {p.x:0},{p.y:0}");
            Input.SetPointer(p.x, p.y, true);
            Engine.Frame();
            Input.SetPointer(p.x, p.y, false);
            Engine.Frame();
        }
        Engine.Run(seconds - Time.realtimeSinceStartup);
        Console.WriteLine($"{Time.realtimeSinceStartup,7:0.00}s in level {Application.loadedLevel} {Application.loadedLevelName}; " +
            $"score {AWE_trueGlobal.team1_points}:{AWE_trueGlobal.team2_points}, clock {AWE_trueGlobal.min}:{AWE_trueGlobal.sec:00}; " +
            $"money {AWE_trueGlobal.Money}, stars {AWE_trueGlobal.MoneyStars}; errors {Engine.Errors.Count}");
    }
}
