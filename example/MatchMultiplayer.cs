// Level 3's multiplayer part: AWE_multiplayer with its PhotonView, windows, buttons and name fields.
using UnityEngine;

public static partial class Scenes
{
    static void MatchMultiplayer(A_AbilProc proc) { }
}
