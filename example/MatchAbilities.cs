// Level 3's ability prefabs and the computer opponents that cast them.
using UnityEngine;

public static partial class Scenes
{
    static void MatchAbilities(A_AbilProc proc) { }
}
