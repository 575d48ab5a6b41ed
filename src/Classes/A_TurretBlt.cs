/*
 * Steps by DirMove every frame, ignoring frame time, for 0.07 seconds.
 */
using UnityEngine;

public class A_TurretBlt : MonoBehaviour {

    public Vector3 DirMove;
    
	void Start () {
        Destroy(gameObject, 0.07f);
	}
	void Update () {
        transform.position += DirMove;
    }
	
}
