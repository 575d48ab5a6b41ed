// Level 2's wardrobe, shops, gift packs, daily activity and fortune wheel.
using UnityEngine;

public static partial class Scenes
{
    static void MapShops() { }
}
