/*
 * Moves a smoke trail with the same velocity as A_Meteor and stops new particle emission once it
 * goes below ground, so particles already emitted can finish.
 */
using UnityEngine;

public class A_MeteorSmoke : MonoBehaviour
{
    void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
           

            Vector3 pos = transform.position;

            pos.x -= 1.5f * Time.deltaTime * 1.5f;
            pos.z -= 0.75f * Time.deltaTime * 1.5f;
           
            pos.y -= 2.25f * Time.deltaTime * 1.5f;

            transform.position = pos;
            if (pos.y < 0.0f)
            {
                particleSystem.enableEmission = false;
            }
        }
    }
}
