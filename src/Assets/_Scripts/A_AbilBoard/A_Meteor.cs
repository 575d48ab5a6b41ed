/*
 * Moves a meteor down and sideways on each unpaused frame until it drops below ground, then spawns
 * a crater, an explosion and area destruction there and removes itself.
 */
using UnityEngine;

public class A_Meteor : MonoBehaviour
{
    public GameObject CraterPref;

    void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {

            Vector3 pos = transform.position;

            // The velocity is (-2.25, -3.375, -1.125) units per second, so x, y and z change in a
            // fixed 2:3:1 ratio.
            pos.x -= 1.5f * Time.deltaTime * 1.5f;
            pos.z -= 0.75f * Time.deltaTime * 1.5f;

            pos.y -= 2.25f * Time.deltaTime * 1.5f;

            transform.position = pos;
            if (pos.y < 0)
            {
                pos.y = 0;
                Instantiate(CraterPref, pos, Quaternion.Euler(-90, Random.Range(0, 360), 0));
                pos.y = -0.07f;
                A_AbilProc.Explosion(pos, 0.4f, 0.1f * 320, true, 2);
                A_AbilProc.DestructArea(pos, 0.125f + 0.045f, false);
                DestroyImmediate(gameObject);
            }
        }
    }
}
