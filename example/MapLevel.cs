// Level 2: the map (campaign level points on four planets, mode picker, ability book, store, achievements).
using UnityEngine;

public static partial class Scenes
{
    static void Map() { Awe(); MapShops(); }
}
