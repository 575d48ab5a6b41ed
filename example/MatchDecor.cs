// The match level's decor: spectators that hop in the stands and the 3D cursor over the pitch.
using UnityEngine;

public static partial class Scenes
{
    static void MatchDecor()
    {
        for (int i = 0; i < 12; i++)
            Obj("Spectator" + i, new Vector3(-1.5f + i * 0.27f, 0.2f, i % 2 == 0 ? 1.4f : -1.4f)).AddComponent<A_public>();
        var cursor = Obj("Cursor3D", Vector3.zero);
        cursor.AddComponent<MeshRenderer>();
        cursor.AddComponent<PlaneIntersect>();
    }
}
