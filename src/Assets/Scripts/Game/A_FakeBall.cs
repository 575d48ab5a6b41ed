/*
 * Destroys its own GameObject five seconds after Start, nothing more.
 */
using UnityEngine;

public class A_FakeBall : MonoBehaviour
{


    void Start()
    {
        Destroy(gameObject, 5f);

    }


}
