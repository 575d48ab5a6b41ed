/*
 * Makes the attached camera sort transparent objects orthographically, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]

[AddComponentMenu("Camera-Control/SortMode")]

public class SortMode : MonoBehaviour {

	void Awake(){
		camera.transparencySortMode =  TransparencySortMode.Orthographic;
	}
	
}
