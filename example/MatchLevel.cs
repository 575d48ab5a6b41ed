// Level 3: the match.
using UnityEngine;

public static partial class Scenes
{
    static void Match()
    {
        Awe();
        MatchDecor();
        A_AbilProc proc = null;
        MatchAbilities(proc);
        MatchMultiplayer(proc);
    }
}
