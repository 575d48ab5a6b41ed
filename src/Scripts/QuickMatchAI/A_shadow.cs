using UnityEngine;

public class A_shadow : MonoBehaviour {
	private Quaternion empty= Quaternion.Euler(-90,0,0);
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	Vector3 pos = transform.parent.position;
	Color color = Color.black;
	// Shadow fades as the parent rises: y 0.3 gives alpha 0.55, never below 0.2.
	color.a = 0.85f - pos.y;
	if(color.a < 0.2f) color.a = 0.2f;
	 renderer.material.color = color;
	
		
		
		pos.y = 0.007f;
		
		transform.position = pos;
		transform.rotation = empty;
		
		
	}
}
