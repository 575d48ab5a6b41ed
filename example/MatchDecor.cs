// The match level's decor: spectators that hop in the stands, flags waving over them and the 3D cursor over the pitch.
using UnityEngine;

public static partial class Scenes
{
    static void MatchDecor()
    {
        for (int i = 0; i < 12; i++)
            Obj("Spectator" + i, new Vector3(-1.5f + i * 0.27f, 0.2f, i % 2 == 0 ? 1.4f : -1.4f)).AddComponent<A_public>();
        var waving = Fill(38, i => new Mesh());
        for (int i = 0; i < 4; i++)
        {
            var flag = Obj("Flag" + i, new Vector3(i < 2 ? -1.6f : 1.6f, 0.4f, i % 2 == 0 ? 1.3f : -1.3f));
            flag.AddComponent<MeshFilter>();
            flag.AddComponent<MeshRenderer>();
            flag.AddComponent<Flagger>().Anim = waving;
        }
        var cursor = Obj("Cursor3D", Vector3.zero);
        cursor.AddComponent<MeshRenderer>();
        cursor.AddComponent<PlaneIntersect>();
    }
}
