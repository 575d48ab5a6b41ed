// Levels 0 (logos), 1 (main menu) and 4 (credits).
using UnityEngine;

public static partial class Scenes
{
    static void Logos() { Awe(); }
    static void MainMenu() { Awe(); }
    static void Credits() { Awe(); }
}
