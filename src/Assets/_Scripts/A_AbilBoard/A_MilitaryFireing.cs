/*
 * Keeps a particle effect at Attach's position offset by 0.07 on x and z, and stops emitting once
 * Attach is gone.
 */
using UnityEngine;

public class A_MilitaryFireing : MonoBehaviour
{
    public GameObject Attach;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	        if (Attach==null)
	            particleSystem.enableEmission = false;
	        else
	        {
	            transform.position = Attach.transform.position+new Vector3(0.07f,0,0.07f);
	        }
	}
}
